/*
 * Reads ConfigParameter values as typed settings. Each Get*Config method finds a key's text
 * through GetValue and converts it, so a key absent from the list reads as 0 or false. The
 * constants are the key names to pass in.
 */
using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow
{
    /// <summary>
    /// ConfigParameter keys of the overtime final approval (each constant's value is the ConfigKey
    /// text), and the typed values of keys read together (ConfigParametersRepo.GetByIdz): a missing
    /// key or value reads as 0 or false.
    /// </summary>
    public static class ConfigParameters
    {
        public const string WFStartPeriodTransaction = "WFStartPeriodTransaction";
        public const string WFOvertimeFinalFromTimeAttandanceOnly = "WFOvertimeFinalFromTimeAttandanceOnly";
        public const string WFOvertimeFinalDontExceedMaxOverTime = "WFOvertimeFinalDontExceedMaxOverTime";
        public const string WFMaxOverTimeHoursCount = "WFMaxOverTimeHoursCount";
        public const string WFMinOverTimeHoursCount = "WFMinOverTimeHoursCount";
        public const string WFMethodOFCalculateOvertime = "WFMethodOFCalculateOvertime";
        public const string ReadTimeAttandancePayRoll = "ReadTimeAttandancePayRoll";
        public const string WFOverTimeFinalRequired = "WFOverTimeFinalRequired";
        public const string WfCalculateOvertimeBeforeShift = "WfCalculateOvertimeBeforeShift";
        public const string WFOverTimeNumberShiftHours = "WFOverTimeNumberShiftHours";
        public const string WFMonthelyWorkingDays = "WFMonthelyWorkingDays";
        public const string WFDailyWorkingHours = "WFDailyWorkingHours";
        public const string WFPlacementOvertimeFinalHoursToShifthours = "WFPlacementOvertimeFinalHoursToShifthours";

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0 and parses with the current culture. Text
        /// such as "1.5" or "abc" throws FormatException.
        /// </summary>
        public static int GetIntConfig(List<ConfigParameter> configParameters, string key)
        {
            return Convert.ToInt32(GetValue(configParameters, key));
        }

        /// <summary>
        /// Only "True" or "False" is accepted, in any letter case, and a missing key gives false.
        /// "1" or "yes" throws FormatException.
        /// </summary>
        public static bool GetBoolConfig(List<ConfigParameter> configParameters, string key)
        {
            return Convert.ToBoolean(GetValue(configParameters, key));
        }

        /// <summary>
        /// The text is parsed with the current culture, so its decimal separator must match that
        /// culture. A missing key gives 0.
        /// </summary>
        public static double GetDoubleConfig(List<ConfigParameter> configParameters, string key)
        {
            return Convert.ToDouble(GetValue(configParameters, key));
        }

        /// <summary>
        /// The key is matched with case-sensitive string equality and the first match in list order
        /// wins, so later duplicates are ignored. A null list throws.
        /// </summary>
        private static string GetValue(List<ConfigParameter> configParameters, string key)
        {
            return configParameters.Where(p => p.ConfigKey == key).Select(p => p.ConfigValue).FirstOrDefault();
        }
    }
}
