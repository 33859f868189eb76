/*
 * Backs a page that shows the data of one word: a long run of bindable properties holds the fields
 * of a single server row, and GetWordData fills them. GetWordData marks the page busy and builds a
 * GET URL from CurWOxR, the saved account number and the other request fields of the class. It
 * parses the JSON reply as a list and copies its first row into the properties, passing numeric
 * fields through Convert.ToInt32. It then derives sums, before-and-after counts and equality
 * flags, writes three reverse counts straight into named labels, and starts AnimiStartX without
 * awaiting it. Every property setter raises OnPropertyChanged with its own name, which is how XAML
 * bindings see each new value.
 */
using QuraanWordsAna.Models;
using System;
using Xamarin.Forms;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using QuraanWordsAna.Helpers;
using Plugin.Settings;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using System.Net.Http.Headers;
namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        /// <summary>
        /// Bindable string holding one text field of the loaded row; GetWordData assigns it from
        /// the row field with the same letter. The setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged. The name passed must stay equal to the
        /// property name, or bindings to it stop updating. XSTRX_L to XSTRX_Q below follow the same
        /// pattern.
        /// </summary>
        public string XSTRX_K
        {
            get { return _sTRX_K; }
            set
            {
                _sTRX_K = value;
                this.OnPropertyChanged("XSTRX_K");
            }
        }
        public string XSTRX_L
        {
            get { return _sTRX_L; }
            set
            {
                _sTRX_L = value;
                this.OnPropertyChanged("XSTRX_L");
            }
        }
        public string XSTRX_M
        {
            get { return _sTRX_M; }
            set
            {
                _sTRX_M = value;
                this.OnPropertyChanged("XSTRX_M");
            }
        }
        public string XSTRX_N
        {
            get { return _sTRX_N; }
            set
            {
                _sTRX_N = value;
                this.OnPropertyChanged("XSTRX_N");
            }
        }
        public string XSTRX_O
        {
            get { return _sTRX_O; }
            set
            {
                _sTRX_O = value;
                this.OnPropertyChanged("XSTRX_O");
            }
        }
        public string XSTRX_P
        {
            get { return _sTRX_P; }
            set
            {
                _sTRX_P = value;
                this.OnPropertyChanged("XSTRX_P");
            }
        }
        public string XSTRX_Q
        {
            get { return _sTRX_Q; }
            set
            {
                _sTRX_Q = value;
                this.OnPropertyChanged("XSTRX_Q");
            }
        }
        /// <summary>
        /// Integer counterpart of the XSTRX properties. GetWordData sets XINTX_A to XINTX_I from
        /// the row through Convert.ToInt32. XINTX_A is also the 1-based position used in the afwNm
        /// and b4wNm split.
        /// </summary>
        public int XINTX_A
        {
            get { return _INTX_A; }
            set
            {
                _INTX_A = value;
                this.OnPropertyChanged("XINTX_A");
            }
        }
        /// <summary>
        /// Combined with XSTRX_B into XSTRX_B_INTX after each load.
        /// </summary>
        public int XINTX_B
        {
            get { return _INTX_B; }
            set
            {
                _INTX_B = value;
                this.OnPropertyChanged("XINTX_B");
            }
        }
        public int XINTX_C
        {
            get { return _INTX_C; }
            set
            {
                _INTX_C = value;
                this.OnPropertyChanged("XINTX_C");
            }
        }
        /// <summary>
        /// XINTX_D and XINTX_E serve as 1-based positions paired with XSTRX_M and XSTRX_E in the
        /// before-and-after counts of GetWordData.
        /// </summary>
        public int XINTX_D
        {
            get { return _INTX_D; }
            set
            {
                _INTX_D = value;
                this.OnPropertyChanged("XINTX_D");
            }
        }
        public int XINTX_E
        {
            get { return _INTX_E; }
            set
            {
                _INTX_E = value;
                this.OnPropertyChanged("XINTX_E");
            }
        }
        public int XINTX_F
        {
            get { return _INTX_F; }
            set
            {
                _INTX_F = value;
                this.OnPropertyChanged("XINTX_F");
            }
        }
        /// <summary>
        /// Compared with XINTX_I to set XINTX_G_SAME_XINTX_I.
        /// </summary>
        public int XINTX_G
        {
            get { return _INTX_G; }
            set
            {
                _INTX_G = value;
                this.OnPropertyChanged("XINTX_G");
            }
        }
        public int XINTX_H
        {
            get { return _INTX_H; }
            set
            {
                _INTX_H = value;
                this.OnPropertyChanged("XINTX_H");
            }
        }
        public int XINTX_I
        {
            get { return _INTX_I; }
            set
            {
                _INTX_I = value;
                this.OnPropertyChanged("XINTX_I");
            }
        }
        /// <summary>
        /// N10 through N70 are plain integer copies of the row's numbered fields, each set once per
        /// load. Some also feed derived values: N12, N13, N15, N16, N18 and N19 go into the NXN
        /// sums and flags, N44 into NXN44M14, and N28 with N33 into N28_SAME_N33.
        /// </summary>
        public int N10
        {
            get { return _N10; }
            set
            {
                _N10 = value;
                this.OnPropertyChanged("N10");
            }
        }
        public int N11
        {
            get { return _N11; }
            set
            {
                _N11 = value;
                this.OnPropertyChanged("N11");
            }
        }
        public int N12
        {
            get { return _N12; }
            set
            {
                _N12 = value;
                this.OnPropertyChanged("N12");
            }
        }
        public int N13
        {
            get { return _N13; }
            set
            {
                _N13 = value;
                this.OnPropertyChanged("N13");
            }
        }
        public int N14
        {
            get { return _N14; }
            set
            {
                _N14 = value;
                this.OnPropertyChanged("N14");
            }
        }
        public int N15
        {
            get { return _N15; }
            set
            {
                _N15 = value;
                this.OnPropertyChanged("N15");
            }
        }
        public int N16
        {
            get { return _N16; }
            set
            {
                _N16 = value;
                this.OnPropertyChanged("N16");
            }
        }
        public int N17
        {
            get { return _N17; }
            set
            {
                _N17 = value;
                this.OnPropertyChanged("N17");
            }
        }
        public int N18
        {
            get { return _N18; }
            set
            {
                _N18 = value;
                this.OnPropertyChanged("N18");
            }
        }
        public int N19
        {
            get { return _N19; }
            set
            {
                _N19 = value;
                this.OnPropertyChanged("N19");
            }
        }
        public int N20
        {
            get { return _N20; }
            set
            {
                _N20 = value;
                this.OnPropertyChanged("N20");
            }
        }
        public int N21
        {
            get { return _N21; }
            set
            {
                _N21 = value;
                this.OnPropertyChanged("N21");
            }
        }
        public int N22
        {
            get { return _N22; }
            set
            {
                _N22 = value;
                this.OnPropertyChanged("N22");
            }
        }
        public int N23
        {
            get { return _N23; }
            set
            {
                _N23 = value;
                this.OnPropertyChanged("N23");
            }
        }
        public int N24
        {
            get { return _N24; }
            set
            {
                _N24 = value;
                this.OnPropertyChanged("N24");
            }
        }
        public int N25
        {
            get { return _N25; }
            set
            {
                _N25 = value;
                this.OnPropertyChanged("N25");
            }
        }
        public int N26
        {
            get { return _N26; }
            set
            {
                _N26 = value;
                this.OnPropertyChanged("N26");
            }
        }
        public int N27
        {
            get { return _N27; }
            set
            {
                _N27 = value;
                this.OnPropertyChanged("N27");
            }
        }
        public int N28
        {
            get { return _N28; }
            set
            {
                _N28 = value;
                this.OnPropertyChanged("N28");
            }
        }
        public int N29
        {
            get { return _N29; }
            set
            {
                _N29 = value;
                this.OnPropertyChanged("N29");
            }
        }
        public int N30
        {
            get { return _N30; }
            set
            {
                _N30 = value;
                this.OnPropertyChanged("N30");
            }
        }
        public int N31
        {
            get { return _N31; }
            set
            {
                _N31 = value;
                this.OnPropertyChanged("N31");
            }
        }
        public int N32
        {
            get { return _N32; }
            set
            {
                _N32 = value;
                this.OnPropertyChanged("N32");
            }
        }
        public int N33
        {
            get { return _N33; }
            set
            {
                _N33 = value;
                this.OnPropertyChanged("N33");
            }
        }
        public int N34
        {
            get { return _N34; }
            set
            {
                _N34 = value;
                this.OnPropertyChanged("N34");
            }
        }
        public int N35
        {
            get { return _N35; }
            set
            {
                _N35 = value;
                this.OnPropertyChanged("N35");
            }
        }
        public int N36
        {
            get { return _N36; }
            set
            {
                _N36 = value;
                this.OnPropertyChanged("N36");
            }
        }
        public int N37
        {
            get { return _N37; }
            set
            {
                _N37 = value;
                this.OnPropertyChanged("N37");
            }
        }
        public int N38
        {
            get { return _N38; }
            set
            {
                _N38 = value;
                this.OnPropertyChanged("N38");
            }
        }
        public int N39
        {
            get { return _N39; }
            set
            {
                _N39 = value;
                this.OnPropertyChanged("N39");
            }
        }
        public int N40
        {
            get { return _N40; }
            set
            {
                _N40 = value;
                this.OnPropertyChanged("N40");
            }
        }
        public int N41
        {
            get { return _N41; }
            set
            {
                _N41 = value;
                this.OnPropertyChanged("N41");
            }
        }
        public int N42
        {
            get { return _N42; }
            set
            {
                _N42 = value;
                this.OnPropertyChanged("N42");
            }
        }
        public int N43
        {
            get { return _N43; }
            set
            {
                _N43 = value;
                this.OnPropertyChanged("N43");
            }
        }
        public int N44
        {
            get { return _N44; }
            set
            {
                _N44 = value;
                this.OnPropertyChanged("N44");
            }
        }
        public int N45
        {
            get { return _N45; }
            set
            {
                _N45 = value;
                this.OnPropertyChanged("N45");
            }
        }
        public int N46
        {
            get { return _N46; }
            set
            {
                _N46 = value;
                this.OnPropertyChanged("N46");
            }
        }
        public int N47
        {
            get { return _N47; }
            set
            {
                _N47 = value;
                this.OnPropertyChanged("N47");
            }
        }
        public int N48
        {
            get { return _N48; }
            set
            {
                _N48 = value;
                this.OnPropertyChanged("N48");
            }
        }
        public int N49
        {
            get { return _N49; }
            set
            {
                _N49 = value;
                this.OnPropertyChanged("N49");
            }
        }
        public int N50
        {
            get { return _N50; }
            set
            {
                _N50 = value;
                this.OnPropertyChanged("N50");
            }
        }
        public int N51
        {
            get { return _N51; }
            set
            {
                _N51 = value;
                this.OnPropertyChanged("N51");
            }
        }
        public int N52
        {
            get { return _N52; }
            set
            {
                _N52 = value;
                this.OnPropertyChanged("N52");
            }
        }
        public int N53
        {
            get { return _N53; }
            set
            {
                _N53 = value;
                this.OnPropertyChanged("N53");
            }
        }
        public int N54
        {
            get { return _N54; }
            set
            {
                _N54 = value;
                this.OnPropertyChanged("N54");
            }
        }
        public int N55
        {
            get { return _N55; }
            set
            {
                _N55 = value;
                this.OnPropertyChanged("N55");
            }
        }
        public int N56
        {
            get { return _N56; }
            set
            {
                _N56 = value;
                this.OnPropertyChanged("N56");
            }
        }
        public int N57
        {
            get { return _N57; }
            set
            {
                _N57 = value;
                this.OnPropertyChanged("N57");
            }
        }
        public int N58
        {
            get { return _N58; }
            set
            {
                _N58 = value;
                this.OnPropertyChanged("N58");
            }
        }
        public int N59
        {
            get { return _N59; }
            set
            {
                _N59 = value;
                this.OnPropertyChanged("N59");
            }
        }
        public int N60
        {
            get { return _N60; }
            set
            {
                _N60 = value;
                this.OnPropertyChanged("N60");
            }
        }
        public int N61
        {
            get { return _N61; }
            set
            {
                _N61 = value;
                this.OnPropertyChanged("N61");
            }
        }
        public int N62
        {
            get { return _N62; }
            set
            {
                _N62 = value;
                this.OnPropertyChanged("N62");
            }
        }
        public int N63
        {
            get { return _N63; }
            set
            {
                _N63 = value;
                this.OnPropertyChanged("N63");
            }
        }
        public int N64
        {
            get { return _N64; }
            set
            {
                _N64 = value;
                this.OnPropertyChanged("N64");
            }
        }
        public int N65
        {
            get { return _N65; }
            set
            {
                _N65 = value;
                this.OnPropertyChanged("N65");
            }
        }
        public int N66
        {
            get { return _N66; }
            set
            {
                _N66 = value;
                this.OnPropertyChanged("N66");
            }
        }
        public int N67
        {
            get { return _N67; }
            set
            {
                _N67 = value;
                this.OnPropertyChanged("N67");
            }
        }
        public int N68
        {
            get { return _N68; }
            set
            {
                _N68 = value;
                this.OnPropertyChanged("N68");
            }
        }
        public int N69
        {
            get { return _N69; }
            set
            {
                _N69 = value;
                this.OnPropertyChanged("N69");
            }
        }
        public int N70
        {
            get { return _N70; }
            set
            {
                _N70 = value;
                this.OnPropertyChanged("N70");
            }
        }
        /// <summary>
        /// Holds 1 when N13 equals N12 and 0 otherwise; an int flag, unlike the bool N28_SAME_N33.
        /// </summary>
        public int NXN10
        {
            get { return _NXN10; }
            set
            {
                _NXN10 = value;
                this.OnPropertyChanged("NXN10");
            }
        }
        /// <summary>
        /// Same 1/0 rule as NXN10, for N18 and N19.
        /// </summary>
        public int NXN11
        {
            get { return _NXN11; }
            set
            {
                _NXN11 = value;
                this.OnPropertyChanged("NXN11");
            }
        }
        /// <summary>
        /// Derived as N12 + 1 + N13 from the raw row fields.
        /// </summary>
        public int NXN14
        {
            get { return _NXN14; }
            set
            {
                _NXN14 = value;
                this.OnPropertyChanged("NXN14");
            }
        }
        /// <summary>
        /// Plain sum N15 + N16, with no added 1, unlike NXN14 and NXN20.
        /// </summary>
        public int NXN17
        {
            get { return _NXN17; }
            set
            {
                _NXN17 = value;
                this.OnPropertyChanged("NXN17");
            }
        }
        /// <summary>
        /// N18 + 1 + N19, the same shape as NXN14.
        /// </summary>
        public int NXN20
        {
            get { return _NXN20; }
            set
            {
                _NXN20 = value;
                this.OnPropertyChanged("NXN20");
            }
        }
        /// <summary>
        /// NXN14 minus N44; it depends on NXN14 being assigned first in the same load.
        /// </summary>
        public int NXN44M14
        {
            get { return _NXN44M14; }
            set
            {
                _NXN44M14 = value;
                this.OnPropertyChanged("NXN44M14");
            }
        }

        /// <summary>
        /// Besides notifying bindings, the setter relabels BtnShwLtrsFrm: false gives the
        /// show-letter-details text and true the hide-letter-details text. Because it touches the
        /// named button directly, that control must already exist whenever this property is set.
        /// </summary>
        public bool ShwLtrsFrm
        {
            get { return shwLtrsFrm; }
            set
            {
                shwLtrsFrm = value;
                // Reading the property here returns the field assigned just above, so the test is
                // on the new value.
                if (!ShwLtrsFrm)
                {
                    BtnShwLtrsFrm.Text = "اظهار تفاصيل الأحرف";
                }
                else
                {
                    BtnShwLtrsFrm.Text = "اخفاء تفاصيل الأحرف";
                }
                    
                this.OnPropertyChanged("ShwLtrsFrm");
            }
        }
        /// <summary>
        /// GetWordData sets this true when a request starts and false when it ends, on success and
        /// on failure alike.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        public string PgShwNam
        {
            get { return _pgShwNam; }
            set { _pgShwNam = value; OnPropertyChanged("PgShwNam"); }
        }
        public int PgMorInfSlcSectSlct
        {
            get { return _pgMorInfSlcSectSlct; }
            set { _pgMorInfSlcSectSlct = value; OnPropertyChanged("PgMorInfSlcSectSlct"); }
        }
        public string PgMorInfSlcSectNam
        {
            get { return _pgMorInfSlcSectNam; }
            set { _pgMorInfSlcSectNam = value; OnPropertyChanged("PgMorInfSlcSectNam"); }
        }
        /// <summary>
        /// Set by GetWordData to the row's STRX_A text, the same value XSTRX_A receives.
        /// </summary>
        public string CurPWord
        {
            get { return _curPWord; }
            set { _curPWord = value; OnPropertyChanged("CurPWord"); }
        }

        public int Op43vs1op1vt2
        {
            get { return _op43vs1op1vt2; }
            set { _op43vs1op1vt2 = value; OnPropertyChanged("Op43vs1op1vt2"); }
        }
        public int Op43vs1op0vt2
        {
            get { return _op43vs1op0vt2; }
            set { _op43vs1op0vt2 = value; OnPropertyChanged("Op43vs1op0vt2"); }
        }
        public int OpshwLTRsAna
        {
            get { return _opshwLTRsAna; }
            set { _opshwLTRsAna = value; OnPropertyChanged("OpshwLTRsAna"); }
        }
        /// <summary>
        /// Read by GetWordData into intA, which is sent in the request URL, so it must be set
        /// before a load starts for the reply to match it.
        /// </summary>
        public int CurWOxR
        {
            get => _curWOxR;
            set { _curWOxR = value; OnPropertyChanged("CurWOxR"); }
        }
        /// <summary>
        /// Computed by GetWordData from svSYS_CurAnaxOpX and the number displayed in CWOxRCUR,
        /// counting the same position from the opposite end.
        /// </summary>
        public int CurWOxRUpDn
        {
            get => _curWOxRUpDn;
            set { _curWOxRUpDn = value; OnPropertyChanged("CurWOxRUpDn"); }
        }
        public int CurRefSp
        {
            get => _curRefSp;
            set { _curRefSp = value; OnPropertyChanged("CurRefSp"); }
        }
        public int CurRefPub
        {
            get => _curRefPub;
            set { _curRefPub = value; OnPropertyChanged("CurRefPub"); }
        }

        /// <summary>
        /// Recomputed on every successful load from N28 and N33, so it does not carry a value over
        /// from a previous row.
        /// </summary>
        public bool N28_SAME_N33
        {
            get { return _n28_SAME_N33; }
            set { _n28_SAME_N33 = value; OnPropertyChanged("N28_SAME_N33"); }
        }
        /// <summary>
        /// True when XINTX_G equals XINTX_I; recomputed on every load like N28_SAME_N33.
        /// </summary>
        public bool XINTX_G_SAME_XINTX_I
        {
            get { return _xINTX_G_SAME_XINTX_I; }
            set { _xINTX_G_SAME_XINTX_I = value; OnPropertyChanged("XINTX_G_SAME_XINTX_I"); }
        }
        public bool AyaTextShw
        {
            get { return _ayaTextShw; }
            set { _ayaTextShw = value; OnPropertyChanged("AyaTextShw"); }
        }
        public bool ShwListV
        {
            get { return _shwListV; }
            set { _shwListV = value; OnPropertyChanged("ShwListV"); }
        }
        public bool ShwLtrV
        {
            get { return _shwLtrV; }
            set { _shwLtrV = value; OnPropertyChanged("ShwLtrV"); }
        }
        public bool ShwLtrVSura
        {
            get { return _shwLtrVSura; }
            set { _shwLtrVSura = value; OnPropertyChanged("ShwLtrVSura"); }
        }
        public bool ShwLtrVAya
        {
            get { return _shwLtrVAya; }
            set { _shwLtrVAya = value; OnPropertyChanged("ShwLtrVAya"); }
        }
        public bool ShwPgMoreInfoShose
        {
            get { return _shwPgMoreInfoShose; }
            set { _shwPgMoreInfoShose = value; OnPropertyChanged("ShwPgMoreInfoShose"); }
        }
        public bool ShwPgMoreInfo
        {
            get { return _shwPgMoreInfo; }
            set { _shwPgMoreInfo = value; OnPropertyChanged("ShwPgMoreInfo"); }
        }
        public bool ShwPgInfo2List
        {
            get { return _shwPgInfo2List; }
            set { _shwPgInfo2List = value; OnPropertyChanged("ShwPgInfo2List"); }
        }
        public bool ShwListWSura
        {
            get { return _shwListWSura; }
            set { _shwListWSura = value; OnPropertyChanged("ShwListWSura"); }
        }
        /// <summary>
        /// afwNm and b4wNm split a total around a 1-based position: b4wNm = position − 1 and afwNm
        /// = total − position, with svSYS_CurAnaxOpX as the total and XINTX_A as the position.
        /// </summary>
        public int afwNm
        {
            get { return _afwNm; }
            set { _afwNm = value; OnPropertyChanged("afwNm"); }
        }
        public int b4wNm
        {
            get { return _b4wNm; }
            set { _b4wNm = value; OnPropertyChanged("b4wNm"); }
        }
        /// <summary>
        /// Same split with XSTRX_E as the total and XINTX_E as the position.
        /// </summary>
        public int afwNs
        {
            get { return _afwNs; }
            set { _afwNs = value; OnPropertyChanged("afwNs"); }
        }
        public int b4wNs
        {
            get { return _b4wNs; }
            set { _b4wNs = value; OnPropertyChanged("b4wNs"); }
        }
        /// <summary>
        /// Same split with XSTRX_M and XINTX_D. Nothing clamps the results, so a position of 1
        /// gives 0 on the before side and a position above the total gives a negative after value.
        /// </summary>
        public int afwNa
        {
            get { return _afwNa; }
            set { _afwNa = value; OnPropertyChanged("afwNa"); }
        }
        public int b4wNa
        {
            get { return _b4wNa; }
            set { _b4wNa = value; OnPropertyChanged("b4wNa"); }
        }

        /// <summary>
        /// Pulses a fixed series of controls one after another, each scaling up and back to 1, but
        /// only when UsrAllowAnimiBegin is true. Each await finishes before the next step starts.
        /// The whole run takes roughly 600 ms: 300 ms for Animi_U2 (two 100 ms scales and a 100 ms
        /// pause) and about 300 ms for the buttons. Being async void, its caller cannot wait for
        /// it, and any exception thrown inside ends in the empty catch.
        /// </summary>
        private async void AnimiStartX()
        {
            try
            {
                if (UsrAllowAnimiBegin)
                {

                    // Animi_U2 grows to five times its size, more than the factor of 2 the buttons
                    // use, then returns to scale 1.
                    await Animi_U2.ScaleTo(5, 100, Easing.SinInOut);
                    await Animi_U2.ScaleTo(1, 100, Easing.SinInOut);
                    await Task.Delay(100);

                    // Each button takes two 10 ms scales followed by a 20 ms pause, about 40 ms
                    // per button.
                    await btnWrdNSuras.ScaleTo(2, 10, Easing.SinInOut);
                    await btnWrdNSuras.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);

                    await btn_previous.ScaleTo(2, 10, Easing.SinInOut);
                    await btn_previous.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);

                    // The three refx controls run back to back with no pause between them, about
                    // 60 ms together.
                    await refxPub.ScaleTo(2, 10, Easing.SinInOut);
                    await refxPub.ScaleTo(1, 10, Easing.SinInOut);
                    await refx.ScaleTo(2, 10, Easing.SinInOut);
                    await refx.ScaleTo(1, 10, Easing.SinInOut);
                    await refxSp.ScaleTo(2, 10, Easing.SinInOut);
                    await refxSp.ScaleTo(1, 10, Easing.SinInOut);

                    await btn_next.ScaleTo(2, 10, Easing.SinInOut);
                    await btn_next.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);
                    await btnLtrs.ScaleTo(2, 10, Easing.SinInOut);
                    await btnLtrs.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);
                    await btnWsrch.ScaleTo(2, 10, Easing.SinInOut);
                    await btnWsrch.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);

                    await btnAya2shw.ScaleTo(2, 10, Easing.SinInOut);
                    await btnAya2shw.ScaleTo(1, 10, Easing.SinInOut);
                    await Task.Delay(20);
                }
            }
            catch (Exception){ }
           
        }

        /// <summary>
        /// Loads one row and spreads it over the page's properties. It is async void, so callers
        /// can neither await it nor observe its exceptions; every failure inside the try ends in
        /// the catch. Two overlapping calls write the same properties, and the reply that finishes
        /// last leaves its values on the page.
        /// </summary>
        public async void GetWordData()
        {
            try
            {
                IsBusy = true;

                // xOpX is fixed at 1, and intA and intB are refreshed on every call. The other
                // request fields keep whatever values the class last gave them.
                xOpX = 1;
                intA = CurWOxR;
                intB = Helpers.Settings.svSYS_AccNo;

                // The URL is positional: after the base address and route come SchoXno, xOpX, intA
                // to intE, strA to strE, datA, datB and anaStep, joined by slashes. Adding or
                // reordering a value changes the segment in which the endpoint receives it.
                string url = App.AzureBackendUrl + "/api/SpQuraanABCDGet" + "/"
                                   + App.SchoXno.ToString() + "/"
                                   + xOpX.ToString() + "/"
                                   + intA.ToString() + "/"
                                   + intB.ToString() + "/"
                                   + intC.ToString() + "/"
                                   + intD.ToString() + "/"
                                   + intE.ToString() + "/"
                                   + strA + "/"
                                   + strB + "/"
                                   + strC + "/"
                                   + strD + "/"
                                   + strE + "/"
                                   + datA + "/"
                                   + datB + "/"
                                   + anaStep.ToString();


                // GetStringAsync throws on a non-success status or a network failure, which sends
                // control to the catch before any property changes.
                var response = await httpClient.GetStringAsync(url);
                // The reply must be a JSON array of row objects, and only its first element is
                // used. An empty array makes DL[0] throw, which also ends in the catch.
                List<sp_MobApp_ABC_Get> DL = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(response);




                // ToString throws if STRX_A is null, which again leaves every property unchanged.
                CurPWord = DL[0].STRX_A.ToString();

                // String fields are copied unchanged. XSTRX_E and XSTRX_M are parsed as numbers
                // further down, so those two must hold digits for the load to finish.
                XSTRX_A = DL[0].STRX_A;
                XSTRX_B = DL[0].STRX_B;
                XSTRX_C = DL[0].STRX_C;
                XSTRX_D = DL[0].STRX_D;
                XSTRX_E = DL[0].STRX_E;
                XSTRX_F = DL[0].STRX_F;
                XSTRX_G = DL[0].STRX_G;
                XSTRX_H = DL[0].STRX_H;
                XSTRX_I = DL[0].STRX_I;
                XSTRX_J = DL[0].STRX_J;
                XSTRX_K = DL[0].STRX_K;
                XSTRX_L = DL[0].STRX_L;
                XSTRX_M = DL[0].STRX_M;
                XSTRX_N = DL[0].STRX_N;
                XSTRX_O = DL[0].STRX_O;
                XSTRX_P = DL[0].STRX_P;
                XSTRX_Q = DL[0].STRX_Q;


                // Convert.ToInt32 maps a null field to 0 and throws on text that is not a number.
                XINTX_A = Convert.ToInt32(DL[0].INTX_A);
                XINTX_B = Convert.ToInt32(DL[0].INTX_B);
                XINTX_C = Convert.ToInt32(DL[0].INTX_C);
                XINTX_D = Convert.ToInt32(DL[0].INTX_D);  //// AyaNo
                XINTX_E = Convert.ToInt32(DL[0].INTX_E);
                XINTX_F = Convert.ToInt32(DL[0].INTX_F);
                XINTX_G = Convert.ToInt32(DL[0].INTX_G);
                XINTX_H = Convert.ToInt32(DL[0].INTX_H);
                XINTX_I = Convert.ToInt32(DL[0].INTX_I);



                // The derived sums below read these row fields again rather than the properties;
                // both hold the same numbers at that point.
                N10 = Convert.ToInt32(DL[0].N10);
                N11 = Convert.ToInt32(DL[0].N11);
                N12 = Convert.ToInt32(DL[0].N12);

                N13 = Convert.ToInt32(DL[0].N13);
                N14 = Convert.ToInt32(DL[0].N14);
                N15 = Convert.ToInt32(DL[0].N15);
                N16 = Convert.ToInt32(DL[0].N16);
                N17 = Convert.ToInt32(DL[0].N17);
                N18 = Convert.ToInt32(DL[0].N18);

                N19 = Convert.ToInt32(DL[0].N19);
                N20 = Convert.ToInt32(DL[0].N20);
                N21 = Convert.ToInt32(DL[0].N21);
                N22 = Convert.ToInt32(DL[0].N22);
                N23 = Convert.ToInt32(DL[0].N23);
                N24 = Convert.ToInt32(DL[0].N24);
                N25 = Convert.ToInt32(DL[0].N25);

                N26 = Convert.ToInt32(DL[0].N26);
                N27 = Convert.ToInt32(DL[0].N27);
                N28 = Convert.ToInt32(DL[0].N28);
                N29 = Convert.ToInt32(DL[0].N29);
                N30 = Convert.ToInt32(DL[0].N30);
                N31 = Convert.ToInt32(DL[0].N31);

                N32 = Convert.ToInt32(DL[0].N32);
                N33 = Convert.ToInt32(DL[0].N33);
                N34 = Convert.ToInt32(DL[0].N34);
                N35 = Convert.ToInt32(DL[0].N35);
                N36 = Convert.ToInt32(DL[0].N36);
                N37 = Convert.ToInt32(DL[0].N37);
                N38 = Convert.ToInt32(DL[0].N38);
                N39 = Convert.ToInt32(DL[0].N39);
                N40 = Convert.ToInt32(DL[0].N40);
                N41 = Convert.ToInt32(DL[0].N41);



                N42 = Convert.ToInt32(DL[0].N42);
                N43 = Convert.ToInt32(DL[0].N43);
                N44 = Convert.ToInt32(DL[0].N44);
                N45 = Convert.ToInt32(DL[0].N45);
                N46 = Convert.ToInt32(DL[0].N46);
                N47 = Convert.ToInt32(DL[0].N47);

                N48 = Convert.ToInt32(DL[0].N48);
                N49 = Convert.ToInt32(DL[0].N49);
                N50 = Convert.ToInt32(DL[0].N50);
                N51 = Convert.ToInt32(DL[0].N51);
                N52 = Convert.ToInt32(DL[0].N52);
                N53 = Convert.ToInt32(DL[0].N53);
                N54 = Convert.ToInt32(DL[0].N54);
                N55 = Convert.ToInt32(DL[0].N55);
                N56 = Convert.ToInt32(DL[0].N56);
                N57 = Convert.ToInt32(DL[0].N57);

                N58 = Convert.ToInt32(DL[0].N58);
                N59 = Convert.ToInt32(DL[0].N59);
                N60 = Convert.ToInt32(DL[0].N60);
                N61 = Convert.ToInt32(DL[0].N61);
                N62 = Convert.ToInt32(DL[0].N62);
                N63 = Convert.ToInt32(DL[0].N63);

                N64 = Convert.ToInt32(DL[0].N64);
                N65 = Convert.ToInt32(DL[0].N65);
                N66 = Convert.ToInt32(DL[0].N66);
                N67 = Convert.ToInt32(DL[0].N67);
                N68 = Convert.ToInt32(DL[0].N68);
                N69 = Convert.ToInt32(DL[0].N69);
                N70 = Convert.ToInt32(DL[0].N70);

                // Worked values: N12 = 3 and N13 = 4 give NXN14 = 8; N15 = 2 and N16 = 5 give
                // NXN17 = 7; N18 = 1 and N19 = 1 give NXN20 = 3.
                NXN14 = Convert.ToInt32(DL[0].N12) + 1 + Convert.ToInt32(DL[0].N13);
                NXN17 = Convert.ToInt32(DL[0].N15) + Convert.ToInt32(DL[0].N16);
                NXN20 = Convert.ToInt32(DL[0].N18) + 1 + Convert.ToInt32(DL[0].N19);

                // svSYS_CurAnaxOpX is converted where it is read, so it must hold a number. With a
                // total of 500 and XINTX_A = 120, afwNm is 380 and b4wNm 119; these two plus the
                // item itself give back 500.
                afwNm = Convert.ToInt32(Helpers.Settings.svSYS_CurAnaxOpX) - Convert.ToInt32(XINTX_A);
                b4wNm = Convert.ToInt32(XINTX_A) - 1;

                // With XSTRX_E = "7" and XINTX_E = 3, afwNs is 4 and b4wNs is 2.
                afwNs = Convert.ToInt32(XSTRX_E) - Convert.ToInt32(XINTX_E);
                b4wNs = Convert.ToInt32(XINTX_E) - 1;

                afwNa = Convert.ToInt32(XSTRX_M) - Convert.ToInt32(XINTX_D);
                b4wNa = Convert.ToInt32(XINTX_D) - 1;



                // Runs after NXN14 is assigned above, so it uses this load's sum: NXN14 = 8 and
                // N44 = 5 give 3.
                NXN44M14 = NXN14 - N44;



                // These comparisons read the properties just set, so they reflect this row and not
                // the previous one.
                if (N13 == N12)
                {
                    NXN10 = 1;
                }
                else
                {
                    NXN10 = 0;
                }

                if (N18 == N19)
                {
                    NXN11 = 1;
                }
                else
                {
                    NXN11 = 0;
                }
                // The bool flags hold true or false directly, while NXN10 and NXN11 use 1 and 0.
                if (N28 == N33)
                {
                    N28_SAME_N33 = true;
                }
                else
                {
                    N28_SAME_N33 = false;
                }

                if (XINTX_I == XINTX_G)
                {
                    XINTX_G_SAME_XINTX_I = true;
                }
                else
                {
                    XINTX_G_SAME_XINTX_I = false;
                }

                // Joins the number and the text with a hyphen, so XINTX_B = 7 and XSTRX_B = "ab"
                // give "7-ab".
                XSTRX_B_INTX = XINTX_B.ToString() + "-" + XSTRX_B;

                // Unlike the lines above, this reads the displayed text of CWOxRCUR, not a
                // property, so that label must show a number when this line runs. With a setting
                // of 500 and a label showing 120, the result is 500 − 120 + 1 = 381.
                CurWOxRUpDn = Convert.ToInt32(Helpers.Settings.svSYS_CurAnaxOpX) - Convert.ToInt32(CWOxRCUR.Text) + 1;

                // Same reverse count for the labels CURXINTX_D and CURXINTX_E against XSTRX_M and
                // XSTRX_E; 7 and a displayed 3 give 5. The results go straight into the labels'
                // Text, not through bindable properties.
                AyaRCURUpDn.Text = (Convert.ToInt32(XSTRX_M) - Convert.ToInt32(CURXINTX_D.Text) + 1).ToString();
                SuraCURUpDn.Text = (Convert.ToInt32(XSTRX_E) - Convert.ToInt32(CURXINTX_E.Text) + 1).ToString();

                // Started without await, so the next line clears IsBusy while the pulses are still
                // running.
                AnimiStartX();

                // Reached only when every step above has succeeded.
                IsBusy = false;
            }
            catch (Exception)
            {
                // Any failure clears the busy flag and tells the user that loading failed. Values
                // already assigned before the throw stay on the page.
                IsBusy = false;
                // IsBusy is cleared before this awaited alert, so anything bound to it has already
                // reset when the message appears.
                await DisplayAlert("خطأ", "تعذر تحميل بيانات الكلمة", "موافق");
            }
        }
    }
}
