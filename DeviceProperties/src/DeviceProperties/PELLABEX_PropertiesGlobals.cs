/*
 * Holds the application's shared constants and a settings holder that moves pen, mouse-emulator
 * and chipset settings between the Windows registry and public fields. GlobalDefines supplies
 * registry subkey paths, product and application indexes, a list of button names, embedded-image
 * lookup and a number conversion. CEPOSregistryValues keeps most settings twice: a Def copy read
 * from HKEY_LOCAL_MACHINE and a User copy read from and written to HKEY_CURRENT_USER, all through
 * one clsRegistry instance. The fields are filled by the two Read methods, can be reset from the
 * Def copy by CopyDefaultValues2User, which needs ReadDefaultPELLABEXValues to have run first, and
 * are written back by SaveUserValues.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PELLABEX.PELLABEXProperties
{
    /// <summary>
    /// Centralized place for constants used throughout the PELLABEXProperties application
    /// </summary>
    public class GlobalDefines
    {
        /// <summary>
        /// Explicit values fix each application to a slot from 0 to 5, so the numbers stay stable
        /// if members are reordered.
        /// </summary>
        public enum PELLABEXAppsIndexes
        {
            PELLABEXPenInkApp = 0,
            PELLABEXProperties = 1,
            PELLABEXGarlaLia = 2,
            PrireTro = 3,
            AppCustom4 = 4,
            AppCustom5 = 5
        }
        
        /// <summary>
        /// Holds 36 entries, indexes 0 to 35, running from mouse buttons through navigation keys
        /// and F1 to F12 to eight Ctrl shortcuts. Because it is a public static array and not
        /// readonly, any code can replace its elements at run time.
        /// </summary>
        public static string[] ComboBoxList = { "Left Mouse Button", "Right Mouse Button", "Middle Mouse Button", "X Mouse Button", "Mouse Wheel Forward", "Mouse Wheel Backward", "Page Up", "Page Down", "Home", "End",
          "Esc", "Enter", "Ctrl", "Alt", "Shift", "Tab", "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "Ctrl + Z", "Ctrl + Y", "Ctrl + X", "Ctrl + C", "Ctrl + V", "Ctrl + A", "Ctrl + S", "Ctrl + F"};

        public const string PELLABEX_REG_KEY = "SOFTWARE\\\\Pellabex Technologies";
        /// <summary>
        /// These paths carry no hive, so the same constant is combined with Registry.CurrentUser or
        /// Registry.LocalMachine depending on whether user or default values are wanted.
        /// </summary>
        public const string PELLABEX_CHIPSET_KEY = "SOFTWARE\\Pellabex Technologies\\Chipset Settings";
        public const string PELLABEX_APPLICATIONS_KEY = "SOFTWARE\\Pellabex Technologies\\Applications";
        /// <summary>
        /// The application lists under the value names "4" and "5" are read from and written to
        /// this key, not to PELLABEX_APPLICATIONS_KEY.
        /// </summary>
        public const string PELLABEX_APPLICATIONS_KEY_NEW = "SOFTWARE\\Pellabex Technologies\\ApplicationsNEW";

        public const string PELLABEX_MOUSE_KEY = "SOFTWARE\\Pellabex Technologies\\MouseEmulator";

        //HID GUIDs
        public const string PELLABEX_PROD1_GUID_LOAD = "92D1EFF2-9FDF-481a-A000-68AA88A52018";
        public const string PELLABEX_PROD2_GUID_LOAD = "EE140069-390B-4525-821B-7F0C66FB9696";

        //products
        public enum PELLABEX_Products
        {
            /// <summary>
            /// The first member is 0 and the second follows implicitly as 1.
            /// </summary>
            PELLABEX_Pen_Prod1 = 0,
            PELLABEX_SA_Prod2,
        }

        /// <summary>
        /// Three float speed levels, each a step of 20 above the one before.
        /// </summary>
        public const float MOUSE_SPEED_LOW = 20;
        public const float MOUSE_SPEED_MED = 40;
        public const float MOUSE_SPEED_FAST = 60;

        /// <summary>
        /// Looks up an image embedded in this assembly, where the resource name is the prefix
        /// "PELLABEXProperties.Images." followed by imageFile, so "pen.png" is looked up as
        /// "PELLABEXProperties.Images.pen.png".
        /// </summary>
        public static Stream getImage(string imageFile)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream imageStream = assembly.GetManifestResourceStream("PELLABEXProperties.Images." + imageFile);
            // When the resource is missing, execution stops in an attached debugger, and the
            // method still returns null, so callers must handle a null stream.
            if (imageStream != null)
                return imageStream;
            else
                System.Diagnostics.Debugger.Break();

            return imageStream;
        }

        /// <summary>
        /// Goes through double and then narrows to float, which keeps only 24 bits of precision:
        /// 16777217 comes back as 16777216.
        /// </summary>
        public static float Conver64LongFloat(Int64 longValue)
        {
            return (float)Convert.ToDouble(longValue);
        }
    }


    /// <summary>
    /// Carries every setting as a public field in a Def/User pair: Def fields come from
    /// HKEY_LOCAL_MACHINE and are only read, while User fields come from HKEY_CURRENT_USER and are
    /// the ones saved.
    /// </summary>
    public class CEPOSregistryValues
    {
        /// <summary>
        /// The single registry helper shared by every read and write in this class; it is created
        /// in the constructor.
        /// </summary>
        public Utility.clsRegistry m_regEditor;

        //Defaults
        public int DefCenterX;
        /// <summary>
        /// Default values, filled by ReadDefaultPELLABEXValues from the mouse-emulator key.
        /// </summary>
        public int DefCenterY;
        public double DefStep;
        public int DefAngle;
        public int DefType;
        public int DefDblClick;
        public int DefRightClick;
        public int DefUpButton;
        public int DefDownButton;
        public int DefIntFrqc;
        public int DefStdFltr;
        public int DefInkButton;
        public int DefUpDownButton;

        /// <summary>
        /// Per-user copies of the fields above, filled by ReadUserPELLABEXValues or
        /// CopyDefaultValues2User and written by SaveUserValues.
        /// </summary>
        public int UserCenterX;
        public int UserCenterY;
        public double UserStep;
        public int UserAngle;
        public int UserType;
        public int UserDblClick;
        public int UserRightClick;
        public int UserUpButton;
        public int UserDownButton;
        public int UserIntFrqc;
        public int UserStdFltr;
        public int UserInkButton;
        public int UserUpDownButton;

        //public Chipset settings registry
        public int DefBaseStationPlace;
        public int DefInkDbClick;
        public int DefInkRightClick;

        public double DefStSensitivity;

        public int DefStPlacement;
        public int DefeposOperation;
        public int DefDefaultApp;
        public int DefPressure;

        public int DefMouseModeAbs;
        public int UserBaseStationPlace;
        public int UserInkDbClick;
        public int UserInkRightClick;

        public double UserStSensitivity;

        public int UserStPlacement;
        public int UsereposOperation;
        public int UserDefaultApp;
        public int UserPressure;

        public int UserMouseModeAbs;

        /// <summary>
        /// Only the outer array of five is created; each element stays null until code outside this
        /// class assigns it.
        /// </summary>
        public ArrayList[] appsEntries;

        /// <summary>
        /// User application lists stored under the value names "4" and "5" of the ApplicationsNEW
        /// key; ReadUserPELLABEXValues and CopyDefaultValues2User clear them before refilling.
        /// </summary>
        public ArrayList UserApps4;
        public ArrayList UserApps5;

        public ArrayList DefApps4;
        public ArrayList DefApps5;

        /// <summary>
        /// Every scalar setting starts at -1 and keeps that value until a Read method or
        /// CopyDefaultValues2User assigns it. The four lists start empty, so reads and saves can
        /// use them without null checks.
        /// </summary>
        public CEPOSregistryValues()
        {
            DefCenterX = -1;
            DefCenterY = -1;
            DefStep = -1;
            DefAngle = -1;
            DefType = -1;
            DefDblClick = -1;
            DefRightClick = -1;
            DefUpButton = -1;
            DefDownButton = -1;
            DefIntFrqc = -1;
            DefStdFltr = -1;
            DefInkButton = -1;
            DefUpDownButton = -1;

            UserCenterX = -1;
            UserCenterY = -1;
            UserStep = -1;
            UserAngle = -1;
            UserType = -1;
            UserDblClick = -1;
            UserRightClick = -1;
            UserUpButton = -1;
            UserDownButton = -1;
            UserIntFrqc = -1;
            UserStdFltr = -1;
            UserInkButton = -1;
            UserUpDownButton = -1;
            UserMouseModeAbs = -1;
            DefMouseModeAbs = -1;

            DefBaseStationPlace = -1;
            DefInkDbClick = -1;
            DefInkRightClick = -1;

            DefStSensitivity = -1;

            DefStPlacement = -1;
            DefeposOperation = -1;
            DefDefaultApp = -1;
            DefPressure = -1;

            UserBaseStationPlace = -1;
            UserInkDbClick = -1;
            UserInkRightClick = -1;

            UserStSensitivity = -1;

            UserStPlacement = -1;
            UsereposOperation = -1;
            UserDefaultApp = -1;
            UserPressure = -1;

            appsEntries = new ArrayList[5];

            UserApps4 = new ArrayList();
            UserApps5 = new ArrayList();

            DefApps4 = new ArrayList();
            DefApps5 = new ArrayList();

            m_regEditor = new Utility.clsRegistry();
        }

        /// <summary>
        /// Returns the hive root, not the subkey, where the chipset key exists, checking
        /// HKEY_CURRENT_USER before HKEY_LOCAL_MACHINE, and null when neither has it. The probe key
        /// is closed before returning, so the caller must open the subkey again from the returned
        /// root.
        /// </summary>
        public RegistryKey prepareChipSetRegistry()
        {
            RegistryKey key = null;
            
            key = Registry.CurrentUser.OpenSubKey(GlobalDefines.PELLABEX_CHIPSET_KEY);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(GlobalDefines.PELLABEX_CHIPSET_KEY);
                if (key == null)
                    return null;
                else
                {
                    key.Close();
                    return  Registry.LocalMachine; 
                }
            }
            else
            {
                key.Close();
                return  Registry.CurrentUser;
            }
        }

        /// <summary>
        /// Same probe as prepareChipSetRegistry, applied to the mouse-emulator key.
        /// </summary>
        public RegistryKey prepareMouseRegistry()
        {
            RegistryKey key = null;

            key = Registry.CurrentUser.OpenSubKey(GlobalDefines.PELLABEX_MOUSE_KEY);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(GlobalDefines.PELLABEX_MOUSE_KEY);
                if (key == null)
                    return null;
                else
                {
                    key.Close();
                    return Registry.LocalMachine;
                }
            }
            else
            {
                key.Close();
                return Registry.CurrentUser;
            }
        }

        /// <summary>
        /// Same probe again for the older Applications key, not the ApplicationsNEW key that the
        /// read and save methods use.
        /// </summary>
        public RegistryKey prepareApplicationsRegistry()
        {
            RegistryKey key = null;

            key = Registry.CurrentUser.OpenSubKey(GlobalDefines.PELLABEX_APPLICATIONS_KEY);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(GlobalDefines.PELLABEX_APPLICATIONS_KEY);
                if (key == null)
                    return null;
                else
                {
                    key.Close();
                    return Registry.LocalMachine;
                }
            }
            else
            {
                key.Close();
                return Registry.CurrentUser;
            }
        }

        /// <summary>
        /// Accepts only 0–9, a–f and A–F. An empty string returns true because the loop never runs,
        /// and a null string throws when foreach starts.
        /// </summary>
        public static bool IsHexadecimal(string input) 
        { 
            foreach (char c in input) 
                if (!Uri.IsHexDigit(c)) 
                    return false; 

            return true; 
        }

        /// <summary>
        /// Fills every Def field from HKEY_LOCAL_MACHINE. The base-station value is read under the
        /// name "DefBaseStationPlace" and the sensitivity under "DefMouseSensitivity", while the
        /// user read uses "BaseStationPlace" and the "StSensitivity" or "MouseSensitivity" names.
        /// </summary>
        public void ReadDefaultPELLABEXValues()
        {
            RegistryKey baseKey = Registry.LocalMachine;

            // Convert.ToInt16 narrows each value to 16 bits and throws OverflowException for
            // anything outside -32768 to 32767, so a single out-of-range value ends the whole read
            // at that line.
            DefCenterX = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterX"));
            DefCenterY = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterY"));
            string step = m_regEditor.GetStringValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Step");
            DefStep = Convert.ToDouble(step);
            DefAngle = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Angle"));
            DefType = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Type"));
            DefDblClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "DblClick"));
            DefRightClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "RightClick"));
            DefUpButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "UpButton"));
            DefDownButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "DownButton"));
            DefIntFrqc = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "IntFrqc"));
            DefStdFltr = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "StdFltr"));
            DefInkButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "InkButton"));
            DefUpDownButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "UpDownButton"));

            //Added
            DefBaseStationPlace = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefBaseStationPlace"));
            // Chipset values come from a second key; the mouse-emulator names above and these
            // names live side by side in the same fields.
            DefInkDbClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkDbClick"));
            DefInkRightClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkRightClick"));
            // Sensitivity is stored as an integer DWORD here but kept as a double, so a stored 7
            // becomes 7.0.
            DefStSensitivity = Convert.ToDouble(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefMouseSensitivity"));
            DefStPlacement = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "StPlacement"));
            DefeposOperation = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "pellabexOperation"));
            DefDefaultApp = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp"));
            DefPressure = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "Pressure"));
            DefMouseModeAbs = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "AbsoluteMouse"));

            // DefApps4 and DefApps5 are passed as they are, without the Clear that the user read
            // does first.
            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", DefApps4);
            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", DefApps5);
        }

        /// <summary>
        /// Mirrors ReadDefaultPELLABEXValues for HKEY_CURRENT_USER and the User fields, with the
        /// same Int16 narrowing and culture-dependent parsing of Step.
        /// </summary>
        public void ReadUserPELLABEXValues()
        {
            RegistryKey baseKey = Registry.CurrentUser;

            UserCenterX = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterX"));
            UserCenterY = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterY"));
            string step = m_regEditor.GetStringValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Step");
            UserStep = Convert.ToDouble(step);
            UserAngle = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Angle"));
            UserType = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "Type"));
            UserDblClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "DblClick"));
            UserRightClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "RightClick"));
            UserUpButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "UpButton"));
            UserDownButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "DownButton"));
            UserIntFrqc = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "IntFrqc"));
            UserStdFltr = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "StdFltr"));
            UserInkButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "InkButton"));
            UserUpDownButton = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_MOUSE_KEY, "UpDownButton"));

            //Added
            UserBaseStationPlace = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "BaseStationPlace"));
            UserInkDbClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkDbClick"));
            UserInkRightClick = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkRightClick"));
 

            string stSensitivity = m_regEditor.GetStringValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "StSensitivity");
            // On Windows version 5.0 (Windows 2000) the sensitivity comes from the string value
            // StSensitivity; on every other version it comes from the DWORD MouseSensitivity. The
            // string is read in both cases but used only in the first branch.
            if (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0)
            {
                UserStSensitivity = Convert.ToDouble(stSensitivity);
            }
            else
            {
                UserStSensitivity = Convert.ToDouble(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "MouseSensitivity"));
            }

            UserStPlacement = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "StPlacement"));
            UsereposOperation = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "pellabexOperation"));
            UserDefaultApp = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp"));
            UserPressure = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "Pressure"));
            UserMouseModeAbs = Convert.ToInt16(m_regEditor.GetDWORDValue(baseKey, GlobalDefines.PELLABEX_CHIPSET_KEY, "AbsoluteMouse"));

            // Clearing first keeps values from an earlier read from staying in the lists.
            UserApps4.Clear();
            UserApps5.Clear();

            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", UserApps4);
            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", UserApps5);
        }

        /// <summary>
        /// Writes every User field to HKEY_CURRENT_USER, scalars to the mouse-emulator and chipset
        /// keys and the two lists to ApplicationsNEW. It also writes a few values to
        /// HKEY_LOCAL_MACHINE, which Windows normally lets only elevated processes write.
        /// </summary>
        public void SaveUserValues()
        {
            RegistryKey baseKey = Registry.CurrentUser;

            // Int fields go out as DWORDs and Step as a string, matching how
            // ReadUserPELLABEXValues reads them back.
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterX", UserCenterX);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "CenterY", UserCenterY);
            m_regEditor.SetStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "Step", UserStep.ToString());
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "Angle", UserAngle);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "Type", UserType);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "DblClick", UserDblClick);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "RightClick", UserRightClick);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "UpButton", UserUpButton);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "DownButton", UserDownButton);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "IntFrqc", UserIntFrqc);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "StdFltr", UserStdFltr);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "InkButton", UserInkButton);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_MOUSE_KEY, "UpDownButton", UserUpDownButton);

            //Added 
            m_regEditor.SetStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "StSensitivity", UserStSensitivity.ToString());
            // Each value name here matches the one read in ReadUserPELLABEXValues, so saving and
            // reading again gives back the same fields.
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "BaseStationPlace", UserBaseStationPlace);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkDbClick", UserInkDbClick);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "InkRightClick", UserInkRightClick);
            // Sensitivity is stored in both forms so that either branch of the version check in
            // ReadUserPELLABEXValues finds a value. Convert.ToInt32 rounds half to even: 2.5 is
            // saved as 2 and 3.5 as 4.
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "MouseSensitivity", Convert.ToInt32(UserStSensitivity));
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "StPlacement", UserStPlacement);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "pellabexOperation", UsereposOperation);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp", UserDefaultApp);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "Pressure", UserPressure);
            m_regEditor.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "AbsoluteMouse", UserMouseModeAbs);




            m_regEditor.SetStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "StSensitivity", UserStSensitivity.ToString());
            // Writes the user base-station placement and sensitivity under HKEY_LOCAL_MACHINE as
            // well, but under the names "BaseStationPlace" and "StSensitivity", not the
            // "DefBaseStationPlace" and "DefMouseSensitivity" names read by
            // ReadDefaultPELLABEXValues.
            m_regEditor.SetDWORDValue(Registry.LocalMachine, GlobalDefines.PELLABEX_CHIPSET_KEY, "BaseStationPlace", UserBaseStationPlace);

            m_regEditor.SetStringValue(Registry.LocalMachine, GlobalDefines.PELLABEX_CHIPSET_KEY, "StSensitivity", UserStSensitivity.ToString());

            // baseKey is HKEY_CURRENT_USER here, so the lists always go to the user hive.
            m_regEditor.SetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", UserApps4);
            m_regEditor.SetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", UserApps5);
        }

        /// <summary>
        /// Resets every User scalar to its Def counterpart, so ReadDefaultPELLABEXValues must run
        /// first or the User fields become the constructor's -1 values. Nothing is written to the
        /// registry until SaveUserValues is called.
        /// </summary>
        public void CopyDefaultValues2User()
        {
            UserAngle = DefAngle;
            UserCenterX = DefCenterX;
            UserCenterY = DefCenterY;
            UserStep = DefStep;
            UserAngle = DefAngle;
            UserType = DefType;
            UserDblClick = DefDblClick;
            UserRightClick = DefRightClick;
            UserUpButton = DefUpButton;
            UserDownButton = DefDownButton;
            UserIntFrqc = DefIntFrqc;
            UserStdFltr = DefStdFltr;
            UserInkButton = DefInkButton;
            UserUpDownButton = DefUpDownButton;

            //Added 
            UserBaseStationPlace = DefBaseStationPlace;
            UserInkDbClick = DefInkDbClick;
            UserInkRightClick = DefInkRightClick;

            UserStSensitivity = DefStSensitivity;
            UserStPlacement = DefStPlacement;
            UsereposOperation = DefeposOperation;
            UserDefaultApp = DefDefaultApp;
            UserPressure = DefPressure;
            UserMouseModeAbs = DefMouseModeAbs;

            // The application lists are read again from HKEY_LOCAL_MACHINE instead of being copied
            // from DefApps4 and DefApps5, so the User lists stay separate objects holding the
            // current default values.
            RegistryKey baseKey = Registry.LocalMachine;

            UserApps4.Clear();
            UserApps5.Clear();

            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", UserApps4);
            m_regEditor.GetMultiStringValue(baseKey, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", UserApps5);
        }
    }
}
