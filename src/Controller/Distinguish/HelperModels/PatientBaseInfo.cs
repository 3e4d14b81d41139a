/*
 * Holds a patient's name, age and sex, all as strings, including age.
 */
namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    public class PatientBaseInfo
    {
        public string PatientName { get; set; }  //患者姓名
        public string PatientAge { get; set; }   // 年龄
        public string PatientSex { get; set; }  //性别

    }
}
