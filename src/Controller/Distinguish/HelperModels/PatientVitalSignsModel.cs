/*
 * Holds seven vital-sign readings as text. Each reading is marked with a PatientValidation
 * attribute carrying two numeric limits, such as 14.1 and 46.6 on Temperature.
 * VitalSignsValueModel holds the same seven signs as doubles.
 */
using Zalvirio.Analysis.Application.Helper.ValidationHelper;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    public class PatientVitalSignsModel
    {
        /// <summary>
        /// Starts every reading as an empty string, so a sign that was never supplied is empty text
        /// rather than null.
        /// </summary>
        public PatientVitalSignsModel()
        {
            Temperature = "";
            // Diastolic and systolic pressure carry the same limits, 0 and 300.1, so the
            // attributes alone do not require systolic to exceed diastolic.
            DiastolicPressure = "";
            SystolicPressure = "";
            HeartRate = "";
            Breathe = "";
            BloodGlucose = "";
            BloodOxygen = "";
        }

        /// <summary>
        /// 体温 
        /// </summary>
        [PatientValidation(14.1,46.6)]
        public string Temperature { get; set; }
        /// <summary>
        /// 收缩压
        /// </summary>
        [PatientValidation(0, 300.1)]
        public string SystolicPressure { get; set; }

        /// <summary>
        /// 舒张压
        /// </summary>
        [PatientValidation(0, 300.1)]
        public string DiastolicPressure { get; set; }

        /// <summary>
        /// 脉搏
        /// </summary>
        [PatientValidation(0, 300.1)]
        public string HeartRate { get; set; }

        /// <summary>
        /// 呼吸
        /// </summary>
        [PatientValidation(0, 80.1)]
        public string Breathe { get; set; }

        /// <summary>
        /// 血糖
        /// </summary>
        [PatientValidation(0, 100)]
        public string BloodGlucose { get; set; }

        /// <summary>
        /// 血氧
        /// </summary>
        [PatientValidation(0, 100.1)]
        public string BloodOxygen { get; set; }
    }
}
