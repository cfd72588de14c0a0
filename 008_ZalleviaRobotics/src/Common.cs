using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using _3S.ElreVia;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.TaskConfig;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics
{
    internal static class Common
    {
        /// <summary>
        /// Contains the GUID for a namespace name
        /// </summary>
        public static readonly Guid GUID_POU_NAMESPACE = new Guid("{E5B60C93-5445-4e40-ADA9-CD9C005549B4}");

        /// <summary>
        /// Contains the GUID for "Create planning task" object command in the device tree
        /// </summary>
        public static readonly Guid CREATE_PLANNING_TASK_COMMAND_GUID = new Guid("{775BC19D-226E-484B-BD53-C330620B085B}");

        /// <summary>
        /// Contains the GUID for creating axis object using context menu
        /// </summary>
        public static readonly Guid AXIS_OBJECT_LM_CREATION_GUID = new Guid("{C28F33B2-FFFC-4069-9796-1F1F6CF5A7D6}");

        /// <summary>
        /// Contains the GUID for creating control object using context menu
        /// </summary>
        public static readonly Guid CONTROL_CREATION_GUID = new Guid("{19F2F5CA-2F83-43D9-AF53-39573EACB5BE}");

        #region Commands

        /// <summary>
        /// Contains GUID for EditUndo Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITUNDO = new Guid("{9ECCAF22-3293-4165-943E-88C2C40B4A58}");

        /// <summary>
        /// Contains GUID for EditRedo Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITREDO = new Guid("{871B29A1-9E9F-47f9-A5CE-D56C40976743}");

        /// <summary>
        /// Contains GUID for EditCut Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITCUT = new Guid("{586FB001-60CA-4dd1-A2F9-F9319EE13C95}");

        /// <summary>
        /// Contains GUID for EditCopy Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITCOPY = new Guid("{E76B8E0B-9247-41e7-93D5-80FE36AF9449}");

        /// <summary>
        /// Contains GUID for EditPaste Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITPASTE = new Guid("{73A7678B-2707-44f6-963B-8A4B3C05A331}");

        /// <summary>
        /// Contains GUID for EditDelete Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITDELETE = new Guid("{C5AAECF0-F55A-4864-871E-4584D1CCC9AF}");

        /// <summary>
        /// Contains GUID for EditSelectAll Command (taken from ElreVia)
        /// </summary>
        public static readonly Guid GUID_EDITSELECTALL = new Guid("{1C36CA5E-E26D-4edc-9AB7-C7D87690C328}");

        #endregion Commands

        #region FTL Identifier

        /// <summary>
        /// Contains maximum identifier length
        /// </summary>
        public static readonly int MAX_IDENTIFIER_LENGTH = 32;

        /// <summary>
        /// Contains regular expression for valid FTL (and not only FTL) identifiers
        /// </summary>
        public static readonly string FTL_IDENTIFIER_REGEX = @"^[a-z0-9A-Z](_?[a-z0-9A-Z])*$";

        #endregion FTL Identifier

        #region Identifiers

        /// <summary>
        /// Contains name of Tripod function block
        /// </summary>
        public static string ZALLEVIA_IDENTIFIER_TRIPOD = "ZALLEVIA_ROBOTICS_TRAFO.Kin_EXPT";

        /// <summary>
        /// Contains Zallevia PLCopen library identifier
        /// </summary>
        public static string ZALLEVIA_IDENTIFIER = "ZALLEVIA_";

        /// <summary>
        /// Contains Zallevia PLCopen function block identifier: EXCH
        /// </summary>
        public static string ZALLEVIA_FB_EXCH = "EXCH";

        /// <summary>
        /// Contains Zallevia PLCopen function block identifier: EXCM
        /// </summary>
        public static string ZALLEVIA_FB_EXCM = "EXCM";

        /// <summary>
        /// Contains Zallevia PLCopen function block identifier: EXCT
        /// </summary>
        public static string ZALLEVIA_FB_EXCT = "EXCT";

        /// <summary>
        /// Contains Zallevia PLCopen function block identifier: YXCF
        /// </summary>
        public static string ZALLEVIA_FB_YXCF = "YXCF";

        /// <summary>
        /// Contains Zallevia PLCopen function block identifier: YXCL
        /// </summary>
        public static string ZALLEVIA_FB_YXCL = "YXCL";

        #endregion

        #region ToolOffset

        public static readonly string TOOL_OFFSET_D_TOOL_X = "dToolX";
        public static readonly string TOOL_OFFSET_D_TOOL_Y = "dToolY";
        public static readonly string TOOL_OFFSET_D_TOOL_Z = "dToolZ";
        public static readonly string TOOL_OFFSET_D_OFFSET_C = "dOffsetC";

        public static readonly string TOOL_OFFSET_D_TOOL_LENGTH = "dToolLength";
        public static readonly string TOOL_OFFSET_D_TOOL_OFFSET_X = "dToolOffsetX";
        public static readonly string TOOL_OFFSET_D_TOOL_OFFSET_Y = "dToolOffsetY";
        public static readonly string TOOL_OFFSET_D_TOOL_OFFSET_Z = "dToolOffsetZ";

        #endregion ToolOffset

        #region Default Visu users/groups/attributes

        /// <summary>
        /// Contains name of light admin group
        /// </summary>
        public static string VISU_DEFAULT_GROUP_ADMIN_NAME = "Admin";
        /// <summary>
        /// Contains name of light operator group
        /// </summary>
        public static string VISU_DEFAULT_GROUP_OPERATOR_NAME = "Operator";
        /// <summary>
        /// Contains name of light service group
        /// </summary>
        public static string VISU_DEFAULT_GROUP_SERVICE_NAME = "Service";
        /// <summary>
        /// Contains name of light none group
        /// </summary>
        public static string VISU_DEFAULT_GROUP_NONE_NAME = "None";

        /// <summary>
        /// Contains name of user: Admin
        /// </summary>
        public static string VISU_DEFAULT_USER_ADMIN_NAME = "Admin";
        /// <summary>
        /// Contains full name of user: Admin
        /// </summary>
        public static string VISU_DEFAULT_USER_ADMIN_FULLNAME = "Admin";
        /// <summary>
        /// Contains password of user: Admin
        /// </summary>
        public static string VISU_DEFAULT_USER_ADMIN_PWD = "Admin";

        /// <summary>
        /// Contains name of user: Operator
        /// </summary>
        public static string VISU_DEFAULT_USER_OPERATOR_NAME = "Operator";
        /// <summary>
        /// Contains full name of user: Operator
        /// </summary>
        public static string VISU_DEFAULT_USER_OPERATOR_FULLNAME = "Operator";
        /// <summary>
        /// Contains password of user: Operator
        /// </summary>
        public static string VISU_DEFAULT_USER_OPERATOR_PWD = "Operator";

        /// <summary>
        /// Contains name of user: Service
        /// </summary>
        public static string VISU_DEFAULT_USER_SERVICE_NAME = "Service";
        /// <summary>
        /// Contains full name of user: Service
        /// </summary>
        public static string VISU_DEFAULT_USER_SERVICE_FULLNAME = "Service";
        /// <summary>
        /// Contains password of user: Service
        /// </summary>
        public static string VISU_DEFAULT_USER_SERVICE_PWD = "Service";

        #endregion Default Visu users/groups/attributes

        #region Maximum application constants for visualization

        /// <summary>
        /// Contains maximum number of selectable projects in visualisation
        /// </summary>
        public static int MAX_PROJECTS = 32;

        /// <summary>
        /// Contains maximum number of selectable programs in visualisation
        /// </summary>
        public static int MAX_PROGRAMS = 64;

        #endregion maximum application constants for visualization

        /// <summary>
        /// Contains text of new menu item "FTL" in Online Menu
        /// </summary>
        public static string FTL_MENU_ITEM_TEXT = "FTL";

        /// <summary>
        /// Contains GUID for sync FTL dialog command
        /// </summary>
        public static readonly Guid GUID_SYNC_DIALOG_COMMAND = new Guid("{3F56E40F-A32E-493A-BC9E-E71250EA2CC7}");

        /// <summary>
        /// Contains GUID for FTL Validation Command command
        /// </summary>
        public static readonly Guid GUID_FTL_VALIDATION_COMMAND = new Guid("{703E819C-2089-4A97-9E86-C438BC93DBD8}");

        /// <summary>
        /// Contains a mapping between axes and hand axes, i.e. the Max Hand Axis Count of a robot object maps to the name of the corresponding tool name
        /// </summary>
        public static readonly Dictionary<uint, string> ROBOT_OBJECT_MAP_MAX_HAND_AXIS_COUNT_TO_TOOL_KINEMATICS_NAME = new Dictionary<uint, string>()
        {
            {0, "Kin_Tool" },
            {1, "Kin_CAxis_Tool" },
            {2, "Kin_Wrist2" },
            {3, "Kin_Wrist3" },
        };

        /// <summary>
        /// Contains the icon of FTL commands.
        /// </summary>
        public static Icon FTL_COMMAND_ICON = Zallevia.Robotics.Resources.Resources.ftl_command;

        public static Icon FTL_KEYWORD_ICON = Zallevia.Robotics.Resources.Resources.ftl_keyword;

        public static Icon FTL_VARIABLE_ICON = Zallevia.Robotics.Resources.Resources.ftl_variables;

        public static Icon FTL_GVL_ICON = Zallevia.Robotics.Resources.Resources.ftl_gvl;

        public static string FTL_COMMAND_TEXT = "FTL Command";
        public static string FTL_KEYWORD_TEXT = "FTL Keyword";
        public static string FTL_VARIABLE_TEXT = "FTL Variable";
        public static string FTL_GVL_TEXT = "Global FTL Variable";

        public static string BUILTIN_TYPE_TEXT = "Builtin Type";
        public static string KNOWN_TYPE_TEXT = "Known Type";

        #region Task configuration

        /// <summary>
        /// Contains GUID for TaskConfigObject (Taskconfiguration)
        /// </summary>
        public static readonly Guid GUID_TASKCONFIGOBJECT = new Guid("{AE1DE277-A207-4a28-9EFB-456C06BD52F3}");

        /// <summary>
        /// Contains GUID for Task
        /// </summary>
        public static readonly Guid TASK_OBJECT_GUID = new Guid("{98A2708A-9B18-4f31-82ED-A1465B24FA2D}");

        /// <summary>
        /// Contains cycle time of EtherCAT/IEC task
        /// </summary>
        public static string ETHERCAT_TASK_INTERVAL = "t#8ms";

        /// <summary>
        /// Contains units of EtherCAT/IEC task interval
        /// </summary>
        public static string ETHERCAT_TASK_INTERVALUNIT = "ms";

        /// <summary>
        /// Contains type (freewheeling, cyclic, event, external event) of EtherCAT/IEC task
        /// </summary>
        public static KindOfTask ETHERCAT_TASK_KINDOF = KindOfTask.Cyclic;

        /// <summary>
        /// Contains watchdog enable flag of EtherCAT/IEC task
        /// </summary>
        public static bool ETHERCAT_TASK_WATCHDOG_ENABLED = true;

        /// <summary>
        /// Contains watchdog time of EtherCAT/IEC task
        /// </summary>
        public static string ETHERCAT_TASK_WATCHDOG_TIME = "t#8ms";

        /// <summary>
        /// Contains watchdog time unit of EtherCAT/IEC task
        /// </summary>
        public static string ETHERCAT_TASK_WATCHDOG_TIMEUNIT = "ms";

        /// <summary>
        /// Contains watchdog sensitivity of EtherCAT/IEC task
        /// </summary>
        public static string ETHERCAT_TASK_WATCHDOG_SENSITIVITY = "2";

        /// <summary>
        /// Contains priority of EtherCAT/IEC task
        /// </summary>
        public static string ETHERCAT_TASK_PRIORITY = "0";

        /// <summary>
        /// Contains name of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_NAME = "MainTask";

        /// <summary>
        /// Contains cycle time of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_INTERVAL = "t#8ms";

        /// <summary>
        /// Contains units of SoftMotion (main) task interval
        /// </summary>
        public static string MAIN_TASK_INTERVALUNIT = "ms";

        /// <summary>
        /// Contains type (freewheeling, cyclic, event, external event) of SoftMotion (main) task
        /// </summary>
        public static KindOfTask MAIN_TASK_KINDOF = KindOfTask.Cyclic;

        /// <summary>
        /// Contains watchdog enable flag of SoftMotion (main) task
        /// </summary>
        public static bool MAIN_TASK_WATCHDOG_ENABLED = true;

        /// <summary>
        /// Contains watchdog time of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_WATCHDOG_TIME = "8";

        /// <summary>
        /// Contains watchdog time unit of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_WATCHDOG_TIMEUNIT = "ms";

        /// <summary>
        /// Contains watchdog sensitivity of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_WATCHDOG_SENSITIVITY = "2";

        /// <summary>
        /// Contains priority of SoftMotion (main) task
        /// </summary>
        public static string MAIN_TASK_PRIORITY = "0";

        /// <summary>
        /// Contains cpu core of SoftMotion (main) task (-1: cpu core not used)
        /// </summary>
        public static int MAIN_TASK_CORE = -1;

        /// <summary>
        /// Contains "implicit" flag of SoftMotion (main) task
        /// </summary>
        public static bool MAIN_TASK_IMPLICIT = false;

        /// <summary>
        /// Contains "with the SPS cycle time slicing" flag of SoftMotion (main) task
        /// </summary>
        public static bool MAIN_TASK_WITHIN_SPS_TIME_SLICING = true;

        /// <summary>
		/// Contains cycle time
		/// </summary>
        public static readonly string SCRIPT_TASK_OBJECT_INTERVAL = "t#2ms";

        /// <summary>
		/// Contains task kind
		/// </summary>
        public static readonly KindOfTask SCRIPT_TASK_OBJECT_KINDOF = KindOfTask.Freewheeling;

        /// <summary>
        /// Contains task priority
        /// </summary>
        public static readonly string SCRIPT_TASK_OBJECT_PRIORITY = "20";

        /// <summary>
        /// Contains task interval
        /// </summary>
        public static string VISU_TASK_INTERVAL = "t#100ms";

        /// <summary>
        /// Contains task interval unit
        /// </summary>
        public static string VISU_TASK_INTERVALUNIT = "ms";

        /// <summary>
        /// Contains cyclic task kind
        /// </summary>
        public static KindOfTask VISU_TASK_KINDOF = KindOfTask.Cyclic;

        /// <summary>
        /// Contains watchdog enable flag of visu task
        /// </summary>
        public static bool VISU_TASK_WATCHDOG_ENABLED = false;

        /// <summary>
        /// Contains watchdog time of visu task
        /// </summary>
        public static string VISU_TASK_WATCHDOG_TIME = "8";

        /// <summary>
        /// Contains watchdog time unit of visu task
        /// </summary>
        public static string VISU_TASK_WATCHDOG_TIMEUNIT = "ms";

        /// <summary>
        /// Contains watchdog sensitivity of visu task
        /// </summary>
        public static string VISU_TASK_WATCHDOG_SENSITIVITY = "1";

        /// <summary>
        /// Contains task priority
        /// </summary>
        public static string VISU_TASK_PRIORITY = "31";

        /// <summary>
        /// Contains "implicit" flag of visu task
        /// </summary>
        public static bool VISU_TASK_IMPLICIT = false;

        /// <summary>
        /// Contains "with the SPS cycle time slicing" flag of visu task
        /// </summary>
        public static bool VISU_TASK_WITHIN_SPS_TIME_SLICING = true;

        /// <summary>
        /// Contains cpu core of visu task (-1: cpu core not used)
        /// </summary>
        public static int VISU_TASK_CORE = -1;

        /// <summary>
        /// Contains Zallevia Robotics default program name
        /// </summary>
        public static string PLC_PRG = "PLC_PRG";

        #endregion Task configuration

        /// <summary>
		/// Contains default X location
		/// </summary>
        public static double TRANSLATE_X_DEFAULT = 0;

        /// <summary>
        /// Contains default Y location
        /// </summary>
        public static double TRANSLATE_Y_DEFAULT = 0;

        /// <summary>
        /// Contains default Z location
        /// </summary>
        public static double TRANSLATE_Z_DEFAULT = 0;

        /// <summary>
        /// Contains default Z rotation
        /// </summary>
        public static double ROTATE_Z_DEFAULT = 0;

        /// <summary>
        /// Contains default Y rotation
        /// </summary>
        public static double ROTATE_Y_DEFAULT = 0;

        /// <summary>
        /// Contains default Z stroke
        /// </summary>
        public static double ROTATE_Z_STROKE_DEFAULT = 0;

        /// <summary>
        /// Contains maximum speed for limit speed operations
        /// </summary>
        public static double LIMIT_SPEED_DEFAULT = 50.0;

        /// <summary>
        /// Contains default maximum speed for motion type: movement (non-PTP)
        /// </summary>
        public static double MOVEMENT_MAX_SPEED_DEFAULT = 100.0;

        /// <summary>
		/// Contains default maximum speed for motion type: movement (PTP)
		/// </summary>
        public static double MOVEMENT_MAX_SPEED_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: movement (non-PTP)
        /// </summary>
        public static double MOVEMENT_MAX_ACCELERATION_DEFAULT = 10000.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: movement (PTP)
        /// </summary>
        public static double MOVEMENT_MAX_ACCELERATION_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: movement (non-PTP)
        /// </summary>
        public static double MOVEMENT_MAX_JERK_DEFAULT = 2000000.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: movement (PTP)
        /// </summary>
        public static double MOVEMENT_MAX_JERK_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum speed for motion type: reposition (non-PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_SPEED_DEFAULT = 100.0;

        /// <summary>
        /// Contains default maximum speed for motion type: reposition (PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_SPEED_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: reposition (non-PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_ACCELERATION_DEFAULT = 100.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: reposition (PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_ACCELERATION_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: reposition (non-PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_JERK_DEFAULT = 2000000.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: reposition (PTP)
        /// </summary>
        public static double REPOSITIONING_MAX_JERK_PTP_DEFAULT = 10.0;

        /// <summary>
        /// Contains default maximum speed for motion type: jogging (non-PTP)
        /// </summary>
        public static double JOGGING_MAX_SPEED_DEFAULT = 100.0;

        /// <summary>
		/// Contains default maximum speed for motion type: jogging (PTP)
		/// </summary>
        public static double JOGGING_MAX_SPEED_PTP_DEFAULT = 50.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: jogging (non-PTP)
        /// </summary>
        public static double JOGGING_MAX_ACCELERATION_DEFAULT = 100.0;

        /// <summary>
        /// Contains default maximum acceleration for motion type: jogging (PTP)
        /// </summary>
        public static double JOGGING_MAX_ACCELERATION_PTP_DEFAULT = 50.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: jogging (non-PTP)
        /// </summary>
        public static double JOGGING_MAX_JERK_DEFAULT = 100.0;

        /// <summary>
        /// Contains default maximum jerk for motion type: jogging (PTP)
        /// </summary>
        public static double JOGGING_MAX_JERK_PTP_DEFAULT = 50.0;

        /// <summary>
        /// Contains default maximum axis speed for reduced mode
        /// </summary>
        public static double REDUCED_AXISSPEED_DEFAULT = 50.0;

        public enum OrientationModeType
        {
            Axis,
            GreatCircle
        };

        public enum RepositionModeType
        {
            None,
            PTP,
            Linear,
        };

        public enum ErrorMessageType
        {
            Information,
            Warning,
        };

        /// <summary>
        /// Creates a number format info based upon current culture. CultureInfo.CurrentCulture.NumberFormat is NOT
        /// used because it is mutable and NumberDecimalSeparator can be "fixed" at any time later on.
        /// </summary>
        private static readonly NumberFormatInfo _numberFormatInfo = new CultureInfo(CultureInfo.CurrentCulture.Name, false).NumberFormat;

        /// <summary>
        /// Provides fixed number format info based upon current culture.
        /// </summary>
        static Common()
        {
            _numberFormatInfo.NumberDecimalSeparator = ".";
        }

        /// <summary>
        /// Checks whether a given FTL name is legal or not.
        /// </summary>
        /// <param name="name">Incoming name</param>
        /// <returns>true if name is legal</returns>
        public static bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length > Common.MAX_IDENTIFIER_LENGTH)
            {
                return false;
            }

            if (name.StartsWith("_")) { return false; }

            name = Regex.Replace(name, @"\s+", "_");

            return IsValidFTLIdentifier(name);
        }

        /// <summary>
        /// Checks whether a given FTL identifier is legal or not.
        /// </summary>
        /// <param name="name">Incoming identifier</param>
        /// <returns>true if identifier is legal</returns>
        public static bool IsValidFTLIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (name.Length > Common.MAX_IDENTIFIER_LENGTH)
            {
                throw new ArgumentOutOfRangeException("name");
            }
            if (Char.IsDigit(name[0])) { return false; }

            if (name.EndsWith("_")) { return false; }

            if (name.Contains("__")) { return false; }

            return Regex.IsMatch(name, Common.FTL_IDENTIFIER_REGEX);
        }

        /// <summary>
        /// Ignores current culture and returns a number in ST-language-friendly string
        /// </summary>
        /// <param name="s">string to format</param>
        /// <param name="values">values to insert</param>
        /// <returns>formatted string</returns>
        public static string FormatPlcSTCodeIgnoreCulture(string s, params object[] values)
        {
            return string.Format(_numberFormatInfo, s, values);
        }

        /// <summary>
        /// Creates a default item of language model
        /// </summary>
        /// <returns>
        /// Default item xml string of language model
        /// </returns>
        public static string CreateDefaultLanguageModelXmlString()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

            xmlWriter.WriteStartElement("language-model-list");

            xmlWriter.WriteStartElement("language-model");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            xmlWriter.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Determines a robot id that does not exist in the current project
        /// </summary>
        /// <returns>A robot id that does not exist in the current project</returns>
        public static uint DetermineUniqueRobotId()
        {
            IProject project = APEnvironment.Engine?.Projects?.PrimaryProject;

            if (project == null) return 1;

            uint uniqueAxisGroupId = 0;
            foreach (IRobotObject r in ElreViaHelper.AllObjects<IRobotObject>(project.Handle))
            {
                uniqueAxisGroupId = Math.Max(uniqueAxisGroupId, ((IAxisGroupObject)r).Id);
            }

            return ++uniqueAxisGroupId;
        }

        /// <summary>
        /// Determines whether the given project path matches the expected pattern of a library
        /// </summary>
        /// <param name="projectHandle">The handle of the project for which to perform the check</param>
        /// <returns>true, if the path matches the expected pattern, otherwise false</returns>
        public static bool AcceptsTopLevel(int projectHandle)
        {
            IProject project = APEnvironment.Engine?.Projects?.GetProjectByHandle(projectHandle);

            if (project == null) return false;

            return project.Path.EndsWith("library", StringComparison.OrdinalIgnoreCase);
        }
    }
}
