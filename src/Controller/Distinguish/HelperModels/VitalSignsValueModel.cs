namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    /// <summary>
    /// The numeric form of PatientVitalSignsModel, with the same field names. Every value defaults
    /// to 0, so a reading that was never set looks the same as a real zero.
    /// </summary>
    public class VitalSignsValueModel
    {
        /// <summary>
        /// 体温 
        /// </summary>
        public double Temperature { get; set; }
        /// <summary>
        /// 收缩压
        /// </summary>
        public double SystolicPressure { get; set; }

        /// <summary>
        /// 舒张压
        /// </summary>
        public double DiastolicPressure { get; set; }

        /// <summary>
        /// 脉搏
        /// </summary>
        public double HeartRate { get; set; }

        /// <summary>
        /// 呼吸
        /// </summary>
        public double Breathe { get; set; }

        /// <summary>
        /// 血糖
        /// </summary>
        public double BloodGlucose { get; set; }

        /// <summary>
        /// 血氧
        /// </summary>
        public double BloodOxygen { get; set; }
    }
}
