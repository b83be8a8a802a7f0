/*
 * Keeps the screen's calibration and verification data in one static CalibrationInfo instance, and
 * can replace it from a JSON file in the application's base directory. Callers read
 * DataAccess.calibrationInfo directly, and LoadCalibrationData swaps in a new instance only when
 * the file parses to a usable object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>One plate row of the verification list.</summary>
    public class PlateWorkStatus
    {
        public int Index { get; set; }
        /// <summary>
        /// Shows only the index, so a row with Index 3 displays as "3" wherever the row is turned
        /// into text.
        /// </summary>
        public override string ToString() => Index.ToString();
    }

    /// <summary>
    /// The saved calibration data: read from CalibrationData.json beside the program.
    /// </summary>
    public static class DataAccess
    {
        public class VerificationInfo
        {
            public ObservableCollection<PlateWorkStatus> ListPlateResult { get; set; } = new ObservableCollection<PlateWorkStatus>();
            public string ResearchReport { get; set; }
            public List<string> ListBebelish { get; set; } = new List<string>();
            public string ResultByTen { get; set; }
        }

        public class CalibrationInfo
        {
            public VerificationInfo verificationInfo { get; set; } = new VerificationInfo();
        }

        /// <summary>
        /// This is built from the application base directory rather than the current working
        /// directory. Being a static field and not a constant, it can be changed before loading.
        /// </summary>
        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalibrationData.json");

        /// <summary>
        /// Starts as an empty object with empty collections, so readers never see null before or
        /// after a failed load.
        /// </summary>
        public static CalibrationInfo calibrationInfo = new CalibrationInfo();

        /// <summary>Reads the saved data; false when there is none or it cannot be read.</summary>
        public static bool LoadCalibrationData()
        {
            if (!File.Exists(FilePath))
            {
                // A missing file leaves the current calibrationInfo untouched.
                return false;
            }
            try
            {
                CalibrationInfo info = JsonConvert.DeserializeObject<CalibrationInfo>(File.ReadAllText(FilePath));
                // A file whose content is the JSON literal null deserializes to null, and an
                // object without verificationInfo also ends up here. Both cases keep the existing
                // data.
                if (info == null || info.verificationInfo == null)
                {
                    return false;
                }
                // The stored instance is replaced only on this path, after both null checks have
                // passed.
                calibrationInfo = info;
                return true;
            }
            catch (JsonException)
            {
                // Only JsonException is caught here. Exceptions from reading the file itself reach
                // the caller.
                return false;
            }
        }
    }
}
