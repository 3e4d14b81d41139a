/*
 * Holds the free-text sections of one case record as separate strings. Each section starts as an
 * empty string rather than null, so callers can concatenate or search any section without null
 * checks.
 */
using System;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    public class CaseRecordText
	{
        public String ChiefComplaint { get; set; } = "";   //患者主诉
        public String NowIllHistory { get; set; } = "";    //当前病史 = 专病
        public String PreviousHistory { get; set; } = "";  //既往史
        public String HealthCheckup { get; set; } = "";    //健康体检= 既往病史/既往体检
        public String VitalSigns { get; set; } = "";       //生命体征
        public String AuxiliaryExamination { get; set; } = ""; //辅助检查
        public String ChineseChiefComplaint { get; set; } = "";//中医四诊
        public String ClinicalExamination { get; set; } = "";  //临床检查
        public string Diagnosis { get; set; } = "";      // 诊断词语
    }
}
