/*
 * Keeps the app's preferences and working state in the Plugin.Settings key-value store through one
 * static class of typed properties. Each property's getter calls GetValueOrDefault and each setter
 * calls AddOrUpdateValue on AppSettings. Reads therefore go to the store every time, and nothing
 * is cached in this class. Keys come from nameof on the property itself, except GeneralSettings,
 * which uses a fixed constant. A getter returns its hard-coded default until its setter has stored
 * a value, so no setup call has to come before first use. The store is the only state the members
 * share.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace QuraanWordsAna.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Key used only by GeneralSettings. Because it is a literal rather than nameof, renaming
        /// GeneralSettings keeps the saved value reachable. Renaming any other property changes its
        /// key.
        /// </summary>
        private const string SettingsKey = "settings_key";
        /// <summary>
        /// Declared static readonly rather than const because string.Empty is a field, not a
        /// compile-time constant.
        /// </summary>
        static readonly string SettingsDefault = string.Empty;

        /// <summary>
        /// Expression-bodied, so CrossSettings.Current is fetched on every property access rather
        /// than held in a field. Every getter and setter below goes through whatever instance the
        /// plugin returns at that moment.
        /// </summary>
        static ISettings AppSettings => CrossSettings.Current;

        #region Setting Constants
        /// <summary>
        /// The only property not keyed by its own name. Reads return SettingsDefault until a value
        /// has been written under SettingsKey.
        /// </summary>
        public static string GeneralSettings
        {
			get => AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
			set => AppSettings.AddOrUpdateValue(SettingsKey, value);
        }
		//===========================
		public static string svSYS_SchoNam
		{
			// The key is the literal text "svSYS_SchoNam", produced by nameof. If the property is
			// renamed, the new key finds nothing already stored, and the getter falls back to ""
			// even on devices that saved a value earlier. The same holds for every nameof-keyed
			// property in this class.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoNam), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoNam), value);
		}
		/// <summary>
		/// Differs from svSYS_SchoNam by one letter but has its own key, so the two store
		/// independent values and writing one never changes the other.
		/// </summary>
		public static string svSYS_SchoNem
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoNem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoNem), value);
		}
		public static string svSYS_CurAnaStepDtL
		{
			// Returns "-" rather than an empty string until written, so a caller testing for
			// string.IsNullOrEmpty will not detect the unset state.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurAnaStepDtL), "-");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurAnaStepDtL), value);
		}
		public static string svSYS_CurAnaStepNam
		{
			// The default text is returned only while the key is absent. Once any value is
			// written, including an empty string, the stored value is returned and the default no
			// longer applies. The digits in this default also appear as the integer default of
			// svSYS_CurAnaxOpX, so changing one without the other makes them disagree on a fresh
			// install.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurAnaStepNam), "احصاء 77432");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurAnaStepNam), value);
		}
		public static int svSYS_CurAnaStep
		{
			// Stored as an int. For example, a fresh install reads 1. After svSYS_CurAnaStep = 4
			// the store holds 4, and later reads, including after a restart, return 4 rather than
			// 1.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurAnaStep), 1);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurAnaStep), value);
		}
		public static int svSYS_CurAnaxOpX
		{
			// Integer default, returned as is while the key is absent. The class does no range
			// check, so any int a caller writes is stored and returned unchanged.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurAnaxOpX), 77432);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurAnaxOpX), value);
		}
		public static int svSYS_CurAnaxOpXAyat
		{
			// Like the property above, a fixed integer default with no validation of written
			// values.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurAnaxOpXAyat), 6236);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurAnaxOpXAyat), value);
		}

		public static int svSYS_SchoV1
		{
			// Pairs with svSYS_SchoV1apple. Each is a separate key defaulting to 0, and nothing
			// here keeps the two in step, so a caller that updates one must update the other
			// itself.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV1), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV1), value);
		}
		public static int svSYS_SchoV1apple
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV1apple), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV1apple), value);
		}
		public static int svSYS_SchoV3
		{
			// Same arrangement as the V1 pair: svSYS_SchoV3 and svSYS_SchoV3apple are independent
			// keys, both reading 0 until written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV3), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV3), value);
		}
		public static int svSYS_SchoV3apple
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV3apple), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV3apple), value);
		}
		public static string svSYS_SchoVideoLnkDesc
		{
			// The default is a fixed URL string, returned whenever the key is absent. A stored
			// value replaces it for all later reads.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoVideoLnkDesc), "https://youtu.be/3saRaQn3fqI");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoVideoLnkDesc), value);
		}
		//===========================
		public static string svSYS_DesctopLinkWin
		{
			// The Windows and Mac link properties both use "-" as their unset value. A caller can
			// compare with "-" to tell whether either one has been written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DesctopLinkWin), "-");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DesctopLinkWin), value);
		}
		public static string svSYS_DesctopLinkMac
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DesctopLinkMac), "-");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DesctopLinkMac), value);
		}
		//============================
		public static int svSYS_shwLTRsAna
		{
			// Typed int rather than bool, so values other than 0 and 1 can be stored. Nothing here
			// limits the range.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_shwLTRsAna), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_shwLTRsAna), value);
		}
		//============================
		public static bool svSYS_DrewShowPath
		{
			// Reads false until true has been stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DrewShowPath), false);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DrewShowPath), value);
		}
		//===========================
		public static string svSYS_KeepScreenOn
		{
			// Boolean-like state kept as text. The default "False" matches what bool.ToString
			// produces, so bool.Parse works on it. Any other text written here would make a
			// bool.Parse caller throw, because the setter accepts any string.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_KeepScreenOn), "False");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_KeepScreenOn), value);
		}
		//---------------------
		public static string svSYS_UsrAllowAnimiBegin
		{
			// Text flag like svSYS_KeepScreenOn but defaulting to "True". The same bool.Parse
			// caveat applies to anything written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_UsrAllowAnimiBegin), "True");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_UsrAllowAnimiBegin), value);
		}
		//============================
		public static bool svSYS_ShwCpyB4Cpy
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_ShwCpyB4Cpy), false);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_ShwCpyB4Cpy), value);
		}
		//============================
		public static bool svSYS_PkrInfoShw
		{
			// The only bool in this group that reads true before being written. A caller must
			// store false explicitly to turn it off.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PkrInfoShw), true);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PkrInfoShw), value);
		}
		//============================
		public static int svSYS_SchoV2
		{
			// svSYS_SchoV2 and svSYS_SchoV2nApp are separate keys that both start at 0 and are
			// written independently.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV2), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV2), value);
		}

		public static int svSYS_SchoV2nApp
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV2nApp), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV2nApp), value);
		}

		public static int svSYS_SchoV5
		{
			// Same pairing as V2: svSYS_SchoV5 and svSYS_SchoV5nApp are independent keys
			// defaulting to 0.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV5), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV5), value);
		}

		public static int svSYS_SchoV5nApp
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SchoV5nApp), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SchoV5nApp), value);
		}

		public static int svSYS_PubSrch3Cnt
		{
			// The setter replaces the stored number rather than adding to it, so counting needs a
			// read, an add and a write by the caller. For example, svSYS_PubSrch3Cnt =
			// svSYS_PubSrch3Cnt + 1 on a fresh install reads 0 and stores 1.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PubSrch3Cnt), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PubSrch3Cnt), value);
		}

		public static int svSYS_SpSrch3Cnt
		{
			// Counter with the same read-then-write pattern as svSYS_PubSrch3Cnt, under its own
			// key.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SpSrch3Cnt), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SpSrch3Cnt), value);
		}
		public static int svSYS_SpWOxRefNo
		{
			// Integer reference value defaulting to 0. It is kept apart from svSYS_PubWOxRefNo
			// below, so each can hold a different number.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SpWOxRefNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SpWOxRefNo), value);
		}
		public static int svSYS_PubWOxRefNo
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PubWOxRefNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PubWOxRefNo), value);
		}
		
		public static int svSYS_PubSrchNo
		{
			// Reads 0 until a caller stores a number.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PubSrchNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PubSrchNo), value);
		}
		public static int svSYS_FontOpcXtpCap_CNTx
		{
			// Integer defaulting to 0. Any int written is returned unchanged.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FontOpcXtpCap_CNTx), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FontOpcXtpCap_CNTx), value);
		}
		public static int svSYS_FontOpcDisplyWidth
		{
			// Among the properties named svSYS_FontOpc, this is the only one with a nonzero
			// default: a fresh install reads 350 until something else is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FontOpcDisplyWidth), 350);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FontOpcDisplyWidth), value);
		}
		public static int svSYS_FontOpcDisplyUsrFSz
		{
			// Reads 0 before first write, so a caller using it as a size has to treat 0 as the
			// unset case.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FontOpcDisplyUsrFSz), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FontOpcDisplyUsrFSz), value);
		}
		public static bool svSYS_GrpSowDtl
		{
			// Reads false until true is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_GrpSowDtl), false);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_GrpSowDtl), value);
		}
		public static int svSYS_SpSrchNo
		{
			// Independent of svSYS_PubSrchNo. Both start at 0 and have separate keys.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SpSrchNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SpSrchNo), value);
		}
		public static int svSYS_DeviceUsrFntSzDegAddLndW
		{
			// Separate from svSYS_DeviceUsrFntSzDegAdd below, although the names share a prefix.
			// Each reads 0 until written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceUsrFntSzDegAddLndW), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceUsrFntSzDegAddLndW), value);
		}
		public static int svSYS_DeviceUsrFntSzDegAdd
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceUsrFntSzDegAdd), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceUsrFntSzDegAdd), value);
		}
		//--
		public static int svSYS_DeviceWidthV
		{
			// The four device width and height values (V and H) read 0 until written. A caller
			// that divides by one of them or sizes a view from it must handle 0 first.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceWidthV), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceWidthV), value);
		}
		public static int svSYS_DeviceHeightV
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceHeightV), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceHeightV), value);
		}

		public static int svSYS_DeviceWidthH
		{
			// Same zero default as the V pair. Nothing here derives the H values from the V values
			// or the other way round.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceWidthH), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceWidthH), value);
		}
		public static int svSYS_DeviceHeightH
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DeviceHeightH), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DeviceHeightH), value);
		}
		//---
		public static int svSYS_FWOxRFGB
		{
			// svSYS_FWOxRFGB, svSYS_TWOxRTGB, svSYS_FWOxRFGA and svSYS_TWOxRTGA are four unrelated
			// keys from the store's point of view, each defaulting to 0. The class enforces no
			// ordering between them.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FWOxRFGB), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FWOxRFGB), value);
		}
		public static int svSYS_TWOxRTGB
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_TWOxRTGB), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_TWOxRTGB), value);
		}
		public static int svSYS_FWOxRFGA
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FWOxRFGA), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FWOxRFGA), value);
		}
		public static int svSYS_TWOxRTGA
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_TWOxRTGA), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_TWOxRTGA), value);
		}

		public static int svSYS_SrchFWOxR
		{
			// svSYS_SrchFWOxR and svSYS_SrchTWOxR start at 0 and are written separately, so any
			// relation between them has to be kept by the caller.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SrchFWOxR), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SrchFWOxR), value);
		}
		public static int svSYS_SrchTWOxR
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_SrchTWOxR), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_SrchTWOxR), value);
		}
		public static int svSYS_CurWOxROp13
		{
			// Defaults to 1 rather than 0, like svSYS_CurWOxR below. A caller that treats 0 as
			// unset will never see 0 here before a write.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurWOxROp13), 1);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurWOxROp13), value);
		}
		public static int svSYS_CurWOxR
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_CurWOxR), 1);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_CurWOxR), value);
		}
		
		public static int svSYS_AccNo
		{
			// Reads 0 until a value is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_AccNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_AccNo), value);
		}
		public static string svSYS_UsrPass
		{
			// The setter passes the text to the store unchanged. This key is distinct from
			// svDF_usrPass, so the two can hold different values.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_UsrPass), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_UsrPass), value);
		}
		public static int svSYS_UsrTyp
		{
			// Integer defaulting to 0 with no range check on written values.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_UsrTyp), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_UsrTyp), value);
		}

		
		public static string svDF_RemMe
		{
			// Kept as text with default "0", so int.Parse works on the default. The setter accepts
			// any string.
			get => AppSettings.GetValueOrDefault(nameof(svDF_RemMe), "0");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_RemMe), value);
		}
		public static string svDF_usrNam
		{
			// svDF_usrNam and svDF_usrPass default to "" and are independent of the svSYS_ login
			// properties, which use other keys.
			get => AppSettings.GetValueOrDefault(nameof(svDF_usrNam), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_usrNam), value);
		}
		public static string svDF_usrPass
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_usrPass), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_usrPass), value);
		}
		public static string svSYS_LoginUsrNam
		{
			// Non-empty default text returned only while the key is absent. Storing "" keeps the
			// empty string, and the default does not come back.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_LoginUsrNam), "=اسم ( اختياري ) الباحث=");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_LoginUsrNam), value);
		}

		public static int svSYSpub_PubPageUser
		{
			// Reads 0 until written.
			get => AppSettings.GetValueOrDefault(nameof(svSYSpub_PubPageUser), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYSpub_PubPageUser), value);
		}
		public static string svSYS_AppPkgeNam
		{
			// Fixed string default, returned until a different value is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_AppPkgeNam), "net.pridavo.quraanwordsana");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_AppPkgeNam), value);
		}
		public static string svSYS_AppInfoPDF
		{
			// Reads "" until written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_AppInfoPDF), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_AppInfoPDF), value);
		}
		public static string svSYS_StoreAppPkgeNam
		{
			// The default is computed on every read, not once: while the key is absent, each read
			// returns the current App.StoreLnkID. The ?? turns a null into "", so the default
			// passed to the store is never null. Once a value has been stored, App.StoreLnkID no
			// longer affects the result.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_StoreAppPkgeNam), App.StoreLnkID??"");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_StoreAppPkgeNam), value);
		}

		public static string svDF_Theme
		{
			// Theme kept as text with default "Light". The setter stores whatever string it is
			// given, with no check against a set of names.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Theme), "Light");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Theme), value);
		}

		public static string svSYS_DVCinfo
		{
			// Reads "" until written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DVCinfo), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DVCinfo), value);
		}
		public static bool svSYS_shwImgZoom
		{
			// Reads false until true is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_shwImgZoom), false);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_shwImgZoom), value);
		}
		public static string svSYS_DatSlctDayN
		{
			// Reads "" until written. It has its own key, separate from svSYS_DatSlct.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DatSlctDayN), "");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DatSlctDayN), value);
		}

		public static string svSYS_DatSlct
		{
			// The default is fixed text in year-month-day form, not the current date. A fresh
			// install reads the same value on any day until something is written.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_DatSlct), "2022-09-29");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_DatSlct), value);
		}
		//=============
		public static bool svSYS_FirstYoutubVzt
		{
			// Reads true until false is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_FirstYoutubVzt), true);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_FirstYoutubVzt), value);
		}

		public static string svDF_SrchFilNam
		{
			// The name and number of the saved search are two keys. Nothing here keeps
			// svDF_SrchFilNam and svDF_SrchFilNo consistent with each other.
			get => AppSettings.GetValueOrDefault(nameof(svDF_SrchFilNam), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_SrchFilNam), value);
		}
		public static int svDF_SrchFilNo
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_SrchFilNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_SrchFilNo), value);
		}


		public static string svDF_Srch3Nam
		{
			// svDF_Srch3Nam is text and svDF_Srch3No an int. They are independent keys, like the
			// name/number pair above.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3Nam), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3Nam), value);
		}
		public static int svDF_Srch3No
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3No), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3No), value);
		}
		public static int svDF_Srch3SuraF
		{
			// svDF_Srch3SuraF, svDF_Srch3SuraT and svDF_Srch3SuraX, each with its Aya and W
			// variants, make nine integer keys that all read 0 until written. Each setter writes
			// one key alone, so a caller that changes several must set each one, and any ordering
			// among them is the caller's job.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraF), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraF), value);
		}
		public static int svDF_Srch3SuraFAya
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraFAya), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraFAya), value);
		}
		public static int svDF_Srch3SuraFW
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraFW), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraFW), value);
		}


		public static int svDF_Srch3SuraT
		{
			// Second of the three Srch3 groups, with the same zero default and independent writes.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraT), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraT), value);
		}
		public static int svDF_Srch3SuraTAya
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraTAya), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraTAya), value);
		}
		public static int svDF_Srch3SuraTW
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraTW), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraTW), value);
		}

		public static int svDF_Srch3SuraX
		{
			// Third Srch3 group, again nine-way independent from the store's point of view.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraX), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraX), value);
		}
		public static int svDF_Srch3SuraXAya
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraXAya), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraXAya), value);
		}
		public static int svDF_Srch3SuraXW
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3SuraXW), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3SuraXW), value);
		}

		public static int svDF_Srch3Poz
		{
			// Reads 0 until written. It sits beside the Srch3 keys but is not updated when they
			// change.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Srch3Poz), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Srch3Poz), value);
		}
		public static string svDF_OpraTYPNamShW
		{
			// Uses "-" as its unset value, like the other "-" defaults in this class.
			get => AppSettings.GetValueOrDefault(nameof(svDF_OpraTYPNamShW), "-");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_OpraTYPNamShW), value);
		}
		//=======
		public static int svSYS_UsrAllowChange
		{
			// Integer defaulting to 0, kept under its own key.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_UsrAllowChange), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_UsrAllowChange), value);
		}
		public static bool svDF_ShwLinAna
		{
			// Reads false until true is stored.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ShwLinAna), false);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ShwLinAna), value);
		}
		//-----
		public static bool svDF_ShwAyaNList
		{
			// Unlike svDF_ShwLinAna, reads true until false is stored.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ShwAyaNList), true);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ShwAyaNList), value);
		}
		public static int svSYS_PrayerMethod
		{
			// Integer with default 3. Any int written is stored without a range check.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PrayerMethod), 3);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PrayerMethod), value);
		}
		public static int svSYS_PrayerCityNo
		{
			// svSYS_PrayerCityNo (int, default 1) and svSYS_PrayerCity (text) are separate keys,
			// and nothing here keeps them in agreement.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PrayerCityNo), 1);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PrayerCityNo), value);
		}
		public static string svSYS_HjryAddMin
		{
			// An amount kept as text with default "0", so a caller must parse it. int.Parse
			// accepts the default, but the setter accepts any string.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_HjryAddMin), "0");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_HjryAddMin), value);
		}
		public static string svSYS_PrayerCity
		{
			// Fixed lowercase text default. It changes only when a caller writes a new value.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PrayerCity), "sanaa");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PrayerCity), value);
		}
		public static string svSYS_PrayerCountry
		{
			// Text default under its own key, independent of svSYS_PrayerCity.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_PrayerCountry), "ye");
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_PrayerCountry), value);
		}
		public static int svSYS_op43vs1op5vt1
		{
			// The svSYS_op43 properties are six separate integer keys, each defaulting to 0. No
			// code here relates one to another.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op5vt1), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op5vt1), value);
		}
		public static int svSYS_op43vs1op1vt2
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op1vt2), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op1vt2), value);
		}
		public static int svSYS_op43vs1op1vt1
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op1vt1), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op1vt1), value);
		}
		public static int svSYS_op43vs1op0vt1
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op0vt1), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op0vt1), value);
		}
		public static int svSYS_op43vs1op0vt2
		{
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op0vt2), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op0vt2), value);
		}
		public static bool svSYS_ShwABList
		{
			// Reads false until true is stored.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_ShwABList), false);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_ShwABList), value);
		}
		public static int svSYS_op43vs1op51vt1
		{
			// Last of the svSYS_op43 integers, defaulting to 0 like the others.
			get => AppSettings.GetValueOrDefault(nameof(svSYS_op43vs1op51vt1), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svSYS_op43vs1op51vt1), value);
		}
		//----streem
		public static string svDF_TMPcopyStreem
		{
			// Text properties ending in Streem default to "". Each setter replaces the whole
			// stored text, so a caller wanting to add to it must read, combine and write back.
			get => AppSettings.GetValueOrDefault(nameof(svDF_TMPcopyStreem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_TMPcopyStreem), value);
		}

		public static string svDF_XTyp10x1_Streem
		{
			// Each numbered svDF_XTyp10x property has its own fixed key. Nothing here maps a
			// number to a property, so supporting another number means adding another property.
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x1_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x1_Streem), value);
		}
		public static string svDF_XTyp10x2_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x2_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x2_Streem), value);
		}
		public static string svDF_XTyp10x3_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x3_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x3_Streem), value);
		}
		public static string svDF_XTyp10x4_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x4_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x4_Streem), value);
		}
		public static string svDF_XTyp10x5_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x5_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x5_Streem), value);
		}
		public static string svDF_XTyp10x16_Streem
		{
			// The x16 and x17 keys follow the same pattern as x1 to x10 and also default to "".
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x16_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x16_Streem), value);
		}
		public static string svDF_XTyp10x17_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x17_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x17_Streem), value);
		}
		public static string svDF_XTyp10x6_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x6_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x6_Streem), value);
		}
		public static string svDF_XTyp10x7_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x7_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x7_Streem), value);
		}
		public static string svDF_XTyp10x8_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x8_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x8_Streem), value);
		}
		public static string svDF_XTyp10x9_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x9_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x9_Streem), value);
		}
		public static string svDF_XTyp10x10_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_XTyp10x10_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_XTyp10x10_Streem), value);
		}
		public static string svDF_OpVS_Streem
		{
			// Text defaulting to "", replaced in full by each write.
			get => AppSettings.GetValueOrDefault(nameof(svDF_OpVS_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_OpVS_Streem), value);
		}
		public static string svDF_Op7ana_Streem
		{
			// Same full-replacement behavior as the other Streem properties.
			get => AppSettings.GetValueOrDefault(nameof(svDF_Op7ana_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_Op7ana_Streem), value);
		}
		public static string svDF_SuraNamS_Streem
		{
			// Reads "" until written.
			get => AppSettings.GetValueOrDefault(nameof(svDF_SuraNamS_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_SuraNamS_Streem), value);
		}
		public static string svDF_ABC_R_Streem
		{
			// Reads "" until written, under its own key.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_R_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_R_Streem), value);
		}
		
		public static string svDF_CurPollNam
		{
			// svDF_CurPollNam (text, unset value "-") and svDF_CurPollNo (int, default 0) are
			// independent keys. A caller must set both when switching.
			get => AppSettings.GetValueOrDefault(nameof(svDF_CurPollNam), "-");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_CurPollNam), value);
		}
		public static int svDF_CurPollNo
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_CurPollNo), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_CurPollNo), value);
		}
		public static string svDF_ABC_205_Streem
		{
			// Each numbered svDF_ABC_ property is a separate text key defaulting to "". The
			// numbers form no sequence that the class relies on.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_205_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_205_Streem), value);
		}
		public static string svDF_ABC_204_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_204_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_204_Streem), value);
		}
		public static string svDF_ABC_203_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_203_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_203_Streem), value);
		}
		public static string svDF_ABC_46_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_46_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_46_Streem), value);
		}
		public static string svDF_ABC_21_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_21_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_21_Streem), value);
		}
		public static string svDF_ABC_28_Streem
		{
			// Reads "" until written, like the other ABC entries.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_28_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_28_Streem), value);
		}
		public static string svDF_ABC_30_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_30_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_30_Streem), value);
		}
		public static string svDF_ABC_161_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_161_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_161_Streem), value);
		}
		public static string svDF_ABC_141_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_141_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_141_Streem), value);
		}
		public static string svDF_ABC_148_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_148_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_148_Streem), value);
		}
		public static string svDF_ABC_149_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_149_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_149_Streem), value);
		}
		public static string svDF_ABC_11_Streem
		{
			// svDF_ABC_11 to svDF_ABC_14 are four separate keys, not one indexed value.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_11_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_11_Streem), value);
		}
		public static string svDF_ABC_12_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_12_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_12_Streem), value);
		}
		public static string svDF_ABC_13_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_13_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_13_Streem), value);
		}
		public static string svDF_ABC_14_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_14_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_14_Streem), value);
		}
		public static string svDF_ABC_63_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_63_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_63_Streem), value);
		}
		public static string svDF_ABC_44_Streem
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_44_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_44_Streem), value);
		}
		public static string svDF_ABC_4_Streem
		{
			// Last ABC entry, with the same "" default and full-replacement write.
			get => AppSettings.GetValueOrDefault(nameof(svDF_ABC_4_Streem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_ABC_4_Streem), value);
		}

		public static string svDF_AppUsrOpSStreem
		{
			// Reads "" until written.
			get => AppSettings.GetValueOrDefault(nameof(svDF_AppUsrOpSStreem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_AppUsrOpSStreem), value);
		}
		public static string svDF_AppUseGuideStreem
		{
			// Reads "" until written, independent of svDF_AppUsrOpSStreem.
			get => AppSettings.GetValueOrDefault(nameof(svDF_AppUseGuideStreem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_AppUseGuideStreem), value);
		}
		
		public static int svDF_msgCnt
		{
			// svDF_msgCnt and svDF_QuCnt start at 0. Their setters overwrite the stored count, so
			// incrementing is the caller's read-add-write.
			get => AppSettings.GetValueOrDefault(nameof(svDF_msgCnt), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_msgCnt), value);
		}
		public static int svDF_QuCnt
		{
			get => AppSettings.GetValueOrDefault(nameof(svDF_QuCnt), 0);
			set => AppSettings.AddOrUpdateValue(nameof(svDF_QuCnt), value);
		}
		public static string svDF_AgMsgStreem
		{
			// Reads "" until written. It is not linked to svDF_msgCnt, so a caller that changes
			// this text must update the count itself.
			get => AppSettings.GetValueOrDefault(nameof(svDF_AgMsgStreem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_AgMsgStreem), value);
		}
		public static string svDF_QuStreem
		{
			// Like svDF_AgMsgStreem, a text key whose count (svDF_QuCnt) is stored separately and
			// must be kept in step by the caller.
			get => AppSettings.GetValueOrDefault(nameof(svDF_QuStreem), "");
			set => AppSettings.AddOrUpdateValue(nameof(svDF_QuStreem), value);
		}
		#endregion
	}
}
