/*
 * Holds one record's values as plain properties (strings, ints, nullable ints, dates and flags)
 * and adds computed properties for display. STRX_B is stored raw and has its escape tokens
 * replaced each time it is read. The computed members derive flags from fixed string values,
 * choose an answer from the first of five "1" markers, and scale font sizes from a display-width
 * setting. Getters that read Helpers.Settings directly see its current value on every read. The
 * backed flags copy their setting once, when the object is constructed, and only the backed
 * setters raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;   // For CallerMemberName

namespace QuraanWordsAna.Models
{
    public class sp_MobApp_ABC_Get : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one property. When no argument is passed, CallerMemberName
        /// fills in the calling member's name, but every setter here passes nameof(...) explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot leave a null delegate to invoke.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public int Id { get; set; }
        public string STRX_A { get; set; }
        /// <summary>
        /// Backing store for STRX_B, holding the text exactly as it was assigned, with the tokens
        /// still in it.
        /// </summary>
        private string optxt;
        public string STRX_B
        {
            // The tokens are replaced on every read, not on assignment, so optxt keeps the encoded
            // form. The Replace calls run left to right, each on the previous result, so moving
            // one can change the output when tokens overlap. A null optxt short-circuits through
            // ?. and yields null.
            get { return optxt?.Replace("_:-: :-:_", System.Environment.NewLine).Replace("-:_:-", "?").Replace("_:-:_", "/").Replace("_:-:h:-:_", "#").Replace("_:-:p:-:_", "+"); }
            // Assignment raises PropertyChanged for STRX_B. The plain auto-properties around it
            // raise nothing, so a bound view will not refresh when they change.
            set { optxt = value; OnPropertyChanged(nameof(STRX_B)); }
        }
        public string STRX_C { get; set; }
        public string STRX_D { get; set; }
        public string STRX_E { get; set; }
        public string STRX_F { get; set; }
        public string STRX_G { get; set; }
        public string STRX_H { get; set; }
        public string STRX_I { get; set; }
        public string STRX_J { get; set; }
        public string STRX_K { get; set; }
        public string STRX_L { get; set; }
        public string STRX_M { get; set; }
        public string STRX_N { get; set; }
        public string STRX_O { get; set; }
        public string STRX_P { get; set; }
        public string STRX_Q { get; set; }

        /// <summary>
        /// Non-nullable ints default to 0 when never assigned. N10–N70 below are nullable and stay
        /// null instead.
        /// </summary>
        public int INTX_A { get; set; }
        public int INTX_B { get; set; }
        public int INTX_C { get; set; }
        public int INTX_D { get; set; }
        public int INTX_E { get; set; }
        public int INTX_F { get; set; }
        public int INTX_G { get; set; }
        public int INTX_H { get; set; }
        public int INTX_I { get; set; }
        public int? N10 { get; set; }
        public int? N11 { get; set; }
        public int? N12 { get; set; }
        public int? N13 { get; set; }
        public int? N14 { get; set; }
        public int? N15 { get; set; }
        public int? N16 { get; set; }
        public int? N17 { get; set; }
        public int? N18 { get; set; }
        public int? N19 { get; set; }
        public int? N20 { get; set; }
        public int? N21 { get; set; }
        public int? N22 { get; set; }
        public int? N23 { get; set; }
        public int? N24 { get; set; }
        public int? N25 { get; set; }
        public int? N26 { get; set; }
        public int? N27 { get; set; }
        public int? N28 { get; set; }
        public int? N29 { get; set; }
        public int? N30 { get; set; }
        public int? N31 { get; set; }
        public int? N32 { get; set; }
        public int? N33 { get; set; }
        public int? N34 { get; set; }
        public int? N35 { get; set; }
        public int? N36 { get; set; }
        public int? N37 { get; set; }
        public int? N38 { get; set; }
        public int? N39 { get; set; }
        public int? N40 { get; set; }
        public int? N41 { get; set; }
        public int? N42 { get; set; }
        public int? N43 { get; set; }
        public int? N44 { get; set; }
        public int? N45 { get; set; }
        public int? N46 { get; set; }
        public int? N47 { get; set; }
        public int? N48 { get; set; }
        public int? N49 { get; set; }
        public int? N50 { get; set; }
        public int? N51 { get; set; }
        public int? N52 { get; set; }
        public int? N53 { get; set; }
        public int? N54 { get; set; }
        public int? N55 { get; set; }
        public int? N56 { get; set; }
        public int? N57 { get; set; }
        public int? N58 { get; set; }
        public int? N59 { get; set; }
        public int? N60 { get; set; }
        public int? N61 { get; set; }
        public int? N62 { get; set; }
        public int? N63 { get; set; }
        public int? N64 { get; set; }
        public int? N65 { get; set; }
        public int? N66 { get; set; }
        public int? N67 { get; set; }
        public int? N68 { get; set; }
        public int? N69 { get; set; }
        public int? N70 { get; set; }
        public DateTime? datXA { get; set; }
        public DateTime? datXB { get; set; }
        public bool poll_a_b1 { get; set; }
        public bool poll_a_b2 { get; set; }
        public bool poll_a_b3 { get; set; }
        public bool poll_a_b4 { get; set; }
        public bool poll_a_b5 { get; set; }

        /// <summary>
        /// Reads the setting on every call, so it follows later changes to svSYS_ShwABList. It has
        /// no setter and raises no change notification of its own.
        /// </summary>
        public bool ShwABList { get {
                if (Helpers.Settings.svSYS_ShwABList == false)
                {
                    return false;
                }
                else { return true; }
            }
        }

        /// <summary>
        /// Plain backing field. The setter raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        int msgShw;
        public int MsgShw
        {
            get { return msgShw; }
            set { msgShw = value; OnPropertyChanged(nameof(MsgShw)); }
        }

        /// <summary>
        /// This and the four flags below take their initial values from Helpers.Settings when the
        /// object is created. Changing the setting afterwards does not update an existing instance
        /// unless the property is set.
        /// </summary>
        private bool _shwImgZoom = Helpers.Settings.svSYS_shwImgZoom;
        public bool shwImgZoom
        {
            get { return _shwImgZoom; }
            set { _shwImgZoom = value; OnPropertyChanged(nameof(shwImgZoom)); }
        }

        private bool shwLinAna = Helpers.Settings.svDF_ShwLinAna;
        public bool ShwLinAna
        {
            get { return shwLinAna; }
            set { shwLinAna = value; OnPropertyChanged(nameof(ShwLinAna)); }
        }

        private bool shwAyaNList = Helpers.Settings.svDF_ShwAyaNList;
        public bool ShwAyaNList
        {
            get { return shwAyaNList; }
            set { shwAyaNList = value; OnPropertyChanged(nameof(ShwAyaNList)); }
        }

        private bool grpSowDtl = Helpers.Settings.svSYS_GrpSowDtl;
        public bool GrpSowDtl
        {
            get { return grpSowDtl; }
            set { grpSowDtl = value; OnPropertyChanged(nameof(GrpSowDtl)); }
        }

        /// <summary>
        /// True only when STRX_Q is exactly "1". Null, "", " 1" or any other text gives false,
        /// because string == compares ordinally and does not throw on null.
        /// </summary>
        public bool Show5StrQ
        {
            get { 
                try { if (this.STRX_Q == "1") { return true; } else { return false; } } catch (Exception) { return false; }  
            }
        }

        /// <summary>
        /// Same rule as Show5StrQ, applied to STRX_P.
        /// </summary>
        public bool Show5StrP
        {
            get { 
                try { if (this.STRX_P == "1") { return true; } else { return false; } } catch (Exception) { return false; }  
            }
        }

        /// <summary>
        /// True for STRX_D of "OPO" or "BAB". "BAB" also makes Op7MRG return 1, so a "BAB" record
        /// satisfies both members.
        /// </summary>
        public bool ShowOp7MRGcaP { 
            get { 
                try { if (this.STRX_D == "OPO" || this.STRX_D == "BAB") { return true; } else { return false; } } catch (Exception) { return false; }  
            } 
        }

        /// <summary>
        /// Read live from Helpers.Settings on each get, like ShwABList.
        /// </summary>
        public bool ShowPkrInfo { 
            get { try { if (Helpers.Settings.svSYS_PkrInfoShw == true) { return true; } else { return false; } } catch (Exception){ return false; } 
            } 
        }

        /// <summary>
        /// Returns 1 when STRX_D is "MRG" or "BAB", otherwise 0. Null STRX_D gives 0.
        /// </summary>
        public int Op7MRG
        {
            get { 
                try { if (this.STRX_D == "MRG" || this.STRX_D == "BAB") { return 1; } else { return 0; } } catch (Exception) { return 0; }  
            }
        }

        /// <summary>
        /// Base 7 plus the user size and svSYS_FontOpcXtpCap_CNTx, plus a width bonus that is half
        /// of what the other FontOpc sizes add. Integer division truncates. For example, width 800,
        /// user size 2 and extra 1 give 7+2+1+(800/60/2 = 13/2 = 6) = 16. Widths of exactly 700 or
        /// 900 match no band, so they fall to the last return with no width bonus. On an exception
        /// only 7 is returned, without the user terms.
        /// </summary>
        public int FontOpcMicroCap
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 450) { return 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 450 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 700) { return 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 70 / 2); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 700 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 900) { return 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 60 / 2); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 900) { return 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 50 / 2); } return 7 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } catch (Exception) { return 7; }
            }
        }

        /// <summary>
        /// Same width bands as FontOpcMicroCap with base 9 and the full width bonus. For example,
        /// width 600 adds 600/70 = 8. At exactly 700 or 900 the final return uses base 10, not 9,
        /// and the catch also returns 10.
        /// </summary>
        public int FontOpcMicro
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 450) { return 9 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 450 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 700) { return 9 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 70); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 700 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 900) { return 9 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 60); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 900) { return 9 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 50); } return 10 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } catch (Exception) { return 10; }
            }
        }

        /// <summary>
        /// Base 14, with the same bands. For example, width 1000, user size 0 and extra 0 give
        /// 14+1000/50 = 34. At width 700 the result is 14+user+extra only.
        /// </summary>
        public int FontOpcSmall
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 450) { return 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 450 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 700) { return 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 70); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 700 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 900) { return 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 60); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 900) { return 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 50); } return 14 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } catch (Exception) { return 14; }
            }
        }

        /// <summary>
        /// Base 17, with the same bands. For example, width 800, user size 2 and extra 1 give
        /// 17+2+1+800/60 (13) = 33. Width 700 with the same settings gives 20.
        /// </summary>
        public int FontOpcMedium
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 450) { return 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 450 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 700) { return 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 70); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 700 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 900) { return 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 60); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 900) { return 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 50); } return 17 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } catch (Exception) { return 17; }
            }
        }

        /// <summary>
        /// Base 22, with the same bands. For example, width 450 adds nothing, while width 451 adds
        /// 451/70 = 6, so the size jumps by 6 across that boundary.
        /// </summary>
        public int FontOpcLarge
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 450) { return 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 450 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 700) { return 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 70); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 700 && Helpers.Settings.svSYS_FontOpcDisplyWidth < 900) { return 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 60); } else if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 900) { return 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx + (Helpers.Settings.svSYS_FontOpcDisplyWidth / 50); } return 22 + Helpers.Settings.svSYS_FontOpcDisplyUsrFSz + Helpers.Settings.svSYS_FontOpcXtpCap_CNTx; } catch (Exception) { return 22; }
            }
        }

        /// <summary>
        /// At widths up to 500 this returns the fixed 2. Above 500 it returns width/250 with
        /// truncation, so 600 gives 2 and 1000 gives 4. The trailing return 2 and the catch give
        /// the same fixed value.
        /// </summary>
        public int FontOpcX2X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 2; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 250; } return 2; } catch (Exception) { return 2; }
            }
        }
        /// <summary>
        /// Same pattern with divisor 150. Width 501 gives 3, matching the fixed value at 500; width
        /// 900 gives 6.
        /// </summary>
        public int FontOpcX3X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 3; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 150; } return 3; } catch (Exception) { return 3; }
            }
        }
        /// <summary>
        /// Divisor 100, so 500 would map to exactly 5. Width 1080 gives 10.
        /// </summary>
        public int FontOpcX5X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 5; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 100; } return 5; } catch (Exception) { return 5; }
            }
        }
        /// <summary>
        /// Divisor 50. Width 1080 gives 21.
        /// </summary>
        public int FontOpcX10X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 10; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 50; } return 10; } catch (Exception) { return 10; }
            }
        }
        /// <summary>
        /// Divisor 33, so widths just over 500 give 15 (501/33 = 15), and width 1000 gives 30.
        /// </summary>
        public int FontOpcX15X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 15; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 33; } return 15; } catch (Exception) { return 15; }
            }
        }
        /// <summary>
        /// Divisor 25. Width 1000 gives 40.
        /// </summary>
        public int FontOpcX20X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 20; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 25; } return 20; } catch (Exception) { return 20; }
            }
        }
        /// <summary>
        /// Divisor 20. Width 1000 gives 50.
        /// </summary>
        public int FontOpcX25X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 25; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 20; } return 25; } catch (Exception) { return 25; }
            }
        }
        /// <summary>
        /// Divisor 15. Width 501 gives 33, which is above the fixed 30 returned at width 500.
        /// </summary>
        public int FontOpcX30X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 30; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 15; } return 30; } catch (Exception) { return 30; }
            }
        }
        /// <summary>
        /// Divisor 10. Width 1000 gives 100.
        /// </summary>
        public int FontOpcX50X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 50; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 10; } return 50; } catch (Exception) { return 50; }
            }
        }
        /// <summary>
        /// Divisor 5. Width 501 gives 100, and width 1000 gives 200.
        /// </summary>
        public int FontOpcX100X
        {
            get
            {
                try { if (Helpers.Settings.svSYS_FontOpcDisplyWidth <= 500) { return 100; } if (Helpers.Settings.svSYS_FontOpcDisplyWidth > 500) { return Helpers.Settings.svSYS_FontOpcDisplyWidth / 5; } return 100; } catch (Exception) { return 100; }
            }
        }

        /// <summary>
        /// Checks STRX_B to STRX_F in that order for the exact value "1" and returns the matching
        /// STRX_G to STRX_K; the first match wins. STRX_B is compared after its token replacement.
        /// With no match the result is "". There is no try/catch, so the selected G–K property must
        /// be non-null or ToString throws.
        /// </summary>
        public string StrAnsrV
        {
            get { 
                if (STRX_B == "1") { return STRX_G.ToString(); } else if (STRX_C == "1") { return STRX_H.ToString(); } else if (STRX_D == "1") { return STRX_I.ToString(); } else if (STRX_E == "1") { return STRX_J.ToString(); } else if (STRX_F == "1") { return STRX_K.ToString(); } return ""; 
            }
        }
        /// <summary>
        /// Uses the same order and test as StrAnsrV and returns the position of the first "1" flag,
        /// from 1 to 5, or 0 when none matches. For example, STRX_C = "1" and STRX_E = "1" give 2,
        /// and StrAnsrV returns STRX_H.
        /// </summary>
        public int AnsNx
        {
            get { 
                if (STRX_B == "1") { return 1; } else if (STRX_C == "1") { return 2; } else if (STRX_D == "1") { return 3; } else if (STRX_E == "1") { return 4; } else if (STRX_F == "1") { return 5; } return 0; 
            }
        }
    }
}
