/*
 * Converts free-text clinical case records into structured findings: positive and negative
 * symptoms, test data, diagnoses, table entries and repeated vital-sign readings. The main entry
 * points follow the same pattern. They normalise the age and the text, split the text into titled
 * sections with TitleSplit using the cached title list, and route each section, by the title it
 * contains, to parsers on the injected function object. The collected lists then pass through
 * helper steps for onset, merging, gender, age and pregnancy. AnalysisAllTableEntries runs
 * AnalysisOutpatientDepartmentCase once per section through AnalysisSymToTitle and
 * AnalysisIllToTitle. CaseTitleContentExtraction reuses VitalSignIsInspectRepeat. The first two
 * entry points store the request's vital-sign models on the function object before parsing;
 * AnalysisClinicCase does not assign them. CaseTitleContentReplace rewrites a single titled
 * section inside the text.
 */
using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;
using Zalvirio.Analysis.Application.Controller.Distinguish.Request;
using Zalvirio.Analysis.Application.Controller.Distinguish.Response;
using Zalvirio.Analysis.Application.Helper.CacheHelper;
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Application.Helper.CommonHelper;
using Zalvirio.Analysis.Core.Entity;
using Furion.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Services
{
	/// <summary>
	/// Registered through Furion's ITransient marker, so the container builds a new instance per
	/// resolution. The injected helpers hold no per-call data here apart from the vital-sign models
	/// written onto _function.
	/// </summary>
	public class DistinguishService : IDistinguishService, ITransient
	{
		/// <summary>
		/// Parsers that turn section text into symptoms, vital signs, test data, diseases and table
		/// entries; two of its fields are written per request by the outpatient methods.
		/// </summary>
		private readonly IDistinguishFunction _function;
		/// <summary>
		/// Text normalisation, section splitting and the post-processing steps (onset, merging,
		/// filtering, de-duplication) applied to parsed results.
		/// </summary>
		private readonly IDistinguishHelperService _helperService;
		private readonly ICustomCommonHelper _commonHelper;
		/// <summary>
		/// Source of cached lists: section titles, tongue and pulse symptom ids, and a shielded id
		/// list.
		/// </summary>
		private readonly IDistinguishCacheHelper _cacheHelper;
		private readonly ICustomCacheHelperExtender _customCacheHelperExtender;

		public DistinguishService(IDistinguishFunction function, IDistinguishHelperService helperService, ICustomCommonHelper commonHelper, IDistinguishCacheHelper cacheHelper, ICustomCacheHelperExtender customCacheHelperExtender)
		{
			_function = function;
			_helperService = helperService;
			_commonHelper = commonHelper;
			_cacheHelper = cacheHelper;
			_customCacheHelperExtender = customCacheHelperExtender;
		}

		/// <summary>
		/// Runs the whole outpatient pipeline on one case. It cleans the text, splits it into
		/// sections and parses each section by its title into positive and negative symptoms,
		/// positive and negative test data and diagnoses. It then merges in vital signs, applies
		/// onset, pregnancy and extra-symptom rules, combines symptoms with test data and filters
		/// by gender and age. AnalysisSymToTitle and AnalysisIllToTitle call it once per section.
		/// </summary>
		public AnalysisOutpatientDepartmentCaseResponse AnalysisOutpatientDepartmentCase(AnalysisOutpatientDepartmentCaseRequest info)
		{
			// The normalised age is used by every vital-sign and examination parser below, and it
			// must be non-empty for the free-text vital signs to be parsed.
			info.PatientAge = _helperService.AgeMultiUnit(info.PatientAge);

			// 替换病历文本
			info.CaseText = _helperService.CaseTextReplace(info.CaseText);
			// 净化病历文本
			info.CaseText = _helperService.CaseTextClean(info.CaseText);
			// 分割病历标题
			var titleList = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheTitleName);
			// caseTitleList holds one string per titled section, title included. patientInfo is
			// the patient header text, later passed to the examination parser.
			var (caseTitleList, patientInfo) = _helperService.TitleSplit(info.CaseText, titleList);

			// Stored on the shared function object before any of its analysis calls in this
			// method, so its parsers see this request's models.
			_function.vitalSignsValueModel = info.VitalSignsValueModel;
			_function.vitalSignsTextModel = info.VitalSignsTextModel;
			// 体征数据赋值
			var valueModel = info.VitalSignsValueModel ?? new();
			//基础生命体征
			List<SymDto> vitalSignsValueList = new List<SymDto>();
			// Vital signs from the structured numeric model are kept apart from the section
			// results and merged into the positives only after onset judgment.
			vitalSignsValueList = _function.AnalysisVitalSignsValue(info.VitalSignsValueModel, info.PatientAge, true);
			//通用生命体征
			List<SymDto> vitalSignsList = new List<SymDto>() ;
			// A free-text vital sign is added only when its numeric value is empty. That way a
			// sign is never counted twice, once from the value and once from the text. Blood
			// pressure text is used only when both systolic and diastolic are empty. With no value
			// model at all, every value counts as empty, so all the text signs are parsed.
			if (info.VitalSignsTextModel != null && info.PatientAge.Length > 0)
			{
				// The section prefix makes the parser treat the joined texts as one vital-sign
				// section. Example: with only Temperature empty in the value model, the string is
				// "生命体征:" plus the temperature text and a full-width comma.
				string vitalSigns = "生命体征:";
				if (string.IsNullOrEmpty(valueModel.Temperature))
				{
					vitalSigns += info.VitalSignsTextModel.TemperatureText + "，";
				}
				if (string.IsNullOrEmpty(valueModel.SystolicPressure) && string.IsNullOrEmpty(valueModel.DiastolicPressure))
				{
					vitalSigns += info.VitalSignsTextModel.BloodPressureText + "，";
				}
				if (string.IsNullOrEmpty(valueModel.HeartRate))
				{
					vitalSigns += info.VitalSignsTextModel.HeartRateText + "，";
				}
				if (string.IsNullOrEmpty(valueModel.BloodOxygen))
				{
					vitalSigns += info.VitalSignsTextModel.BloodOxygenText + "，";
				}
				if (string.IsNullOrEmpty(valueModel.BloodGlucose))
				{
					vitalSigns += info.VitalSignsTextModel.BloodSugarText + "，";
				}
				if (string.IsNullOrEmpty(valueModel.Breathe))
				{
					vitalSigns += info.VitalSignsTextModel.BreathingText + "，";
				}
				vitalSignsList.AddRange(_function.AnalysisVitalSigns(vitalSigns, info.PatientAge, true, false));
			}

			//分割后的病史描述解析出对应症状出象
			List<SymDto> positiveSymResponse = new List<SymDto>();
			List<SymDto> negativeSymResponse = new List<SymDto>();
			List<TestDataDto> positiveTestDataResponse = new List<TestDataDto>();
			List<TestDataDto> negativeTestDataResponse = new List<TestDataDto>();
			List<IllDto> positiveIllResponse = new List<IllDto>();
			// Sections whose text contains any of these history titles are not passed to the
			// general element parser below; only AnalysisMedicalHistory reads them.
			List<string> historyList = new List<string> { "过敏史:", "既往史:", "输血史:", "疾病史:", "家族史:", "传染病史:", "用药治疗史:", "手术外伤史:", "个人史:", "生育史:", "用药史:", "新近病史:", "新近药史:" };
			// Laboratory section titles; like the history titles, they keep a section out of the
			// general element parser.
			List<string> testTitle = new List<string> { "辅助检查:", "辅助检查化验及其他检查:", "实验室及特殊检查:", "实验室及器械检查:", "实验室检查:", "检验项:", "化验:", "检验及其他检查:", "临床检验:", "临床检查:" };
			// onsetCount is the number of positives collected when the chief complaint was parsed;
			// it is passed to JudgeOnset.
			int onsetCount = 0;
			// isCancer stays true unless the chief complaint names one of the listed tumour terms,
			// and JudgeOnset runs only while it is true.
			bool isCancer = true;
			foreach (var item in caseTitleList)
			{
				// Empty sections and the basic-information section carry no findings.
				if (item.Length == 0 || item == "基本信息:")
				{
					continue;
				}
				string tempItem;
				// In diagnosis sections line breaks and tabs become ";" so that each listed
				// diagnosis stays a separate item. Other sections are joined into one run of text,
				// with full-width double spaces turned into commas and 症 written as 征. Example:
				// "主诉:头痛\n发热" becomes "主诉:头痛发热".
				if (item.Contains("诊断:"))//"诊断" 更模糊，相对于”初步诊断“
				{
					tempItem = item.Replace("\r\n", ";").Replace("\n", ";").Replace("\t", ";").Replace(" ", "").Replace("　　", "").Trim();
				}
				else
				{
					tempItem = item.Replace("\r\n", "").Replace("\n", "").Replace("\t", "").Replace(" ", "").Replace("　　", ",").Replace("症", "征").Trim();
				}

				// Gets the raw section, not tempItem, so it sees the original line breaks and
				// wording.
				var (symResponse, excludeSym) = _function.AnalysisMedicalHistory(item);//完整段落，解析出症状存在数组和不存在数组
				positiveSymResponse.AddRange(symResponse);
				negativeSymResponse.AddRange(excludeSym);


				// General element parsing in mode 0 runs only for symptom-bearing sections, so
				// diagnosis, traditional-examination, history and laboratory sections are
				// excluded.
				if (!item.Contains("诊断:") && !item.Contains("初步诊断:") && !item.Contains("鉴别诊断:") && !item.Contains("望闻问切(舌/脉):") && !tempItem.Contains("中医四诊:")
					&& historyList.Count(e => item.Contains(e)) == 0 && testTitle.Count(e => item.Contains(e)) == 0) //非症状的模块不匹配
				{
					var (symResponse1, excludeSym1) = _function.AnalysisElements(tempItem, 0);
					positiveSymResponse.AddRange(symResponse1);
					negativeSymResponse.AddRange(excludeSym1);
				}
				// A section whose normalised text holds none of the cached titles followed by a
				// colon is still scanned for vital signs, so untitled text is not lost.
				if (!titleList.Any(e => tempItem.Contains(e + ":")))//不是title的所有句子，其实主要是诊断或者结果
				{
					positiveSymResponse.AddRange(_function.AnalysisVitalSigns(tempItem, info.PatientAge, true, false));
				}
				if (tempItem.Contains("主诉:"))
				{
					if (item.Contains("癌") || item.Contains("CA") || item.Contains("肉瘤") || item.Contains("白血病") || item.Contains("霍奇金病") || item.Contains("威尔姆氏瘤") || item.Contains("肾母细胞瘤")
						|| item.Contains("黑色素瘤") || item.Contains("颗粒细胞瘤") || item.Contains("尤文氏瘤") || item.Contains("恶性血管内皮细胞瘤") || item.Contains("乳房派杰氏病")
						|| item.Contains("视网膜细胞瘤") || item.Contains("精原细胞瘤") || item.Contains("枯根勃氏瘤"))
					{
						isCancer = false;
						//过滤未得到初诊项目
					}
					else
					{
						// The count includes positives from every section already processed, not
						// only from the chief complaint.
						onsetCount = positiveSymResponse.Count;
					}
				}
				else if (tempItem.Contains("辅助检查:") || tempItem.Contains("辅助检查化验及其他检查:") || tempItem.Contains("实验室及特殊检查:") || tempItem.Contains("实验室及器械检查:")
					|| tempItem.Contains("实验室检查:") || tempItem.Contains("检验项:") || tempItem.Contains("化验:")
					|| tempItem.Contains("检验及其他检查:") || tempItem.Contains("临床检验:") || tempItem.Contains("临床检查:"))
				{
					//检查项的单位处理
					tempItem = _helperService.ConvertUnit(tempItem);
					// Test values are unit-converted first, so the examination parser compares
					// them in one unit system.
					var (testDataDto, testDataExcludeDto) = _function.AnalysisMedicalExamination(tempItem, info.PatientAge, info.Gender, patientInfo);

					positiveTestDataResponse.AddRange(testDataDto);
					negativeTestDataResponse.AddRange(testDataExcludeDto);
				}
				else
				{
					//望闻问切
					if (tempItem.Contains("望闻问切(舌/脉):") || tempItem.Contains("中医四诊:") || tempItem.Contains("望诊") || tempItem.Contains("切诊") || tempItem.Contains("闻诊") || tempItem.Contains("舌诊") || tempItem.Contains("脉诊"))
					{
						//望闻问切病史描述只有句子没有,直接解析，会出现问题
						tempItem = tempItem.Replace("望闻问切(舌/脉):", "").Replace("中医四诊:", "").Replace("望诊:", "").Replace("切诊:", "").Replace("闻诊:", "").Replace("舌诊:", "").Replace("脉诊:", "");
						// Traditional-examination text is parsed in mode 1 after its sub-titles
						// are stripped, unlike the mode 0 used for general sections.
						var (symResponse1, excludeSym1) = _function.AnalysisElements(tempItem, 1);
						positiveSymResponse.AddRange(symResponse1);
						negativeSymResponse.AddRange(excludeSym1);
					}
					if (tempItem.Contains("诊断:"))
					{
						if (!tempItem.Contains("诊断依据:") && !tempItem.Contains("出院诊断:"))
						{
							// A diagnosis section is parsed only when no section carries 初步诊断, or
							// when this one does. The assignment replaces earlier results, so the
							// last qualifying section wins. Example: with sections "诊断:" and
							// "初步诊断:", only the second is parsed.
							if (caseTitleList.Where(e => e.Contains("初步诊断:")).Count() <= 0 || tempItem.Contains("初步诊断:"))
							{
								positiveIllResponse = _function.AnalysisDisease(tempItem);
							}
						}
					}
					else if (tempItem.Contains("体格检查:") || tempItem.Contains("查体:") || tempItem.Contains("专科检查:") || tempItem.Contains("专科体检:") || tempItem.Contains("体检:") || tempItem.Contains("生命体征:"))
					{
						positiveSymResponse.AddRange(_function.AnalysisVitalSigns(tempItem, info.PatientAge, true, false));
					}
					else if (tempItem.Contains("现病史:") || tempItem.Contains("现症见:"))
					{
						//体格检查、现病史:
						var vitalSignsList_ = _function.AnalysisVitalSigns(tempItem, info.PatientAge, true, false);
						positiveSymResponse.AddRange(vitalSignsList_);
						//现病史里需要排除的体格检查等信息的体格计量和文本等参数的统一
						tempItem = _helperService.ConvertUnit(tempItem);
						var (testDataDto, testDataExcludeDto) = _function.AnalysisMedicalExamination(tempItem, info.PatientAge, info.Gender, patientInfo);
						positiveTestDataResponse.AddRange(testDataDto);
						negativeTestDataResponse.AddRange(testDataExcludeDto);
					}
					else if (tempItem.Contains("病史:"))
					{
						// The request's AnalysisSymType selects mode 2 when it is 2; any other
						// value uses mode 1.
						var (symResponse1, excludeSym1) = _function.AnalysisElements(tempItem, info.AnalysisSymType == 2 ? 2 : 1);
						positiveSymResponse.AddRange(symResponse1);
						negativeSymResponse.AddRange(excludeSym1);
					}
				}
			}

			// Onset judgment works on positives from all sections, using the count recorded at the
			// chief complaint.
			if (isCancer)
			{
				//发病年龄计算取值向后改
				_helperService.JudgeOnset(positiveSymResponse, caseTitleList, info.IsAnalysisOnsetDisease, onsetCount, info.Gender, info.OnsetDiseasePriority);
			}
			// Merges the text-derived vital signs, then the value-derived ones, into the
			// positives, after onset judgment so they do not affect it.
			_helperService.AnalysisResultJudgeFirst(positiveSymResponse, vitalSignsList, false);
			_helperService.AnalysisResultJudgeFirst(positiveSymResponse, vitalSignsValueList, false);
			
			// 去除特定重复项数据的重复信息
			_helperService.SpecialSymDuplicateRemoval(positiveSymResponse);
			//妊娠筛查
			_helperService.PregnantScreen(positiveSymResponse, info.IsPregnant, info.Gender);
			//增加附加
			_helperService.AdditionalSym(positiveSymResponse);
			//结果去重
			var positiveList = _helperService.ReturnResultEdit(positiveSymResponse, positiveTestDataResponse);
			var negativeList = _helperService.ReturnResultEdit(negativeSymResponse, negativeTestDataResponse);
			// Only the positive list's gender filter result is kept; it becomes GenderClashSym in
			// the response.
			var genderClashList = _helperService.SymFilterByGender(positiveList, info.Gender);
			_helperService.SymFilterByAge(positiveList, info.PatientAge);
			_helperService.SymFilterByGender(negativeList, info.Gender);
			_helperService.SymFilterByAge(negativeList, info.PatientAge);
			_helperService.IllFilterByGender(positiveIllResponse, info.Gender);
			// The boolean pregnancy flag is mapped onto PregnantEnum values for the disease
			// filter.
			_helperService.IllFilterByPregnant(positiveIllResponse, (!info.IsPregnant ? (int)PregnantEnum.NonPregnant : (int)PregnantEnum.Pregnant));
			return new AnalysisOutpatientDepartmentCaseResponse()
			{
				PositiveSym = positiveList,
				NegativeSym = negativeList,
				PositiveIll = positiveIllResponse,
				GenderClashSym = genderClashList
			};
		}

		/// <summary>
		/// Same parsing pipeline as AnalysisOutpatientDepartmentCase, but positive findings are
		/// split into a present list and a past list by section. It returns no diagnoses, and it
		/// adds menopause screening, history exchange and cross-list repeat screening before the
		/// gender filtering.
		/// </summary>
		public AnalysisOutpatientDepartmentCasePartResponse AnalysisOutpatientDepartmentCasePart(AnalysisOutpatientDepartmentCaseRequest info)
		{
			info.PatientAge = _helperService.AgeMultiUnit(info.PatientAge);

			// 替换病历文本
			info.CaseText = _helperService.CaseTextReplace(info.CaseText);
			// 净化病历文本
			info.CaseText = _helperService.CaseTextClean(info.CaseText);
			// 分割病历标题
			var titleList = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheTitleName);
			var (caseTitleList, patientInfo) = _helperService.TitleSplit(info.CaseText, titleList);

			List<SymDto> negativeSymResponse = new List<SymDto>();
			List<SymDto> vitalSignsList = new List<SymDto>();
			List<SymDto> vitalSignsValueList = new List<SymDto>();
			// Only the text model is assigned to the function object here; the structured value
			// model goes straight to AnalysisVitalSignsValue.
			vitalSignsValueList = _function.AnalysisVitalSignsValue(info.VitalSignsValueModel, info.PatientAge, true);
			_function.vitalSignsTextModel = info.VitalSignsTextModel;
			if (info.VitalSignsTextModel != null && info.PatientAge.Length > 0)
			{
				// All six vital-sign texts are joined whether or not numeric values exist, and
				// without a section prefix. The separators mix full-width and ASCII commas.
				string vitalSigns = info.VitalSignsTextModel.TemperatureText + "，" + info.VitalSignsTextModel.BloodPressureText + "，" + info.VitalSignsTextModel.HeartRateText + "，" + info.VitalSignsTextModel.BloodOxygenText + "," + info.VitalSignsTextModel.BloodSugarText + "," + info.VitalSignsTextModel.BreathingText;
				vitalSignsList.AddRange(_function.AnalysisVitalSigns(vitalSigns, info.PatientAge, true, false));
			}

			List<SymDto> positiveSymPresent = new List<SymDto>();
			List<SymDto> positiveSymPast = new List<SymDto>();
			List<TestDataDto> positiveTestDataPresent = new List<TestDataDto>();
			List<TestDataDto> positiveTestDataPast = new List<TestDataDto>();
			List<TestDataDto> negativeTestDataResponse = new List<TestDataDto>();
			List<IllDto> positiveIllResponse = new List<IllDto>();
			// A section whose text contains one of these titles followed by a colon sends its
			// positives to the past list; all other sections feed the present list.
			List<string> historyList = new List<string> { "既往史", "疾病史", "传染病史", "手术外伤史", "输血史", "过敏史", "个人史", "婚姻史", "家族史" };
			int onsetCount = 0;
			bool isCancer = true;
			foreach (var item in caseTitleList)
			{
				// Here the patient-information section is skipped instead of the basic-information
				// one.
				if (item.Length == 0 || item == "患者信息:")
				{
					continue;
				}
				string tempItem;
				if (item.Contains("诊断:"))//"诊断" 更模糊，相对于”初步诊断“
				{
					tempItem = item.Replace("\r\n", ";").Replace("\n", ";").Replace("\t", ";").Replace(" ", "").Replace("　　", "").Trim();
				}
				else
				{
					tempItem = item.Replace("\r\n", "").Replace("\n", "").Replace("\t", "").Replace(" ", "").Replace("　　", ",").Replace("症", "征").Trim();
				}
				// Negatives from every non-diagnosis, non-traditional section are always kept.
				// Positives go to past or present by the title check below; auxiliary and clinical
				// lab sections also count as past.
				if (!item.Contains("诊断:") && !item.Contains("初步诊断:") && !item.Contains("鉴别诊断:") && !item.Contains("中医四诊:"))
				{
					var (symResponse1, excludeSym1) = _function.AnalysisElements(tempItem, 0);
					negativeSymResponse.AddRange(excludeSym1);
					if (historyList.Any(e => item.Contains(e + ":")) || item.Contains("辅助检查:") || item.Contains("临床检验:"))//成长档案区分时间轴
					{
						positiveSymPast.AddRange(symResponse1);
					}
					else
					{
						positiveSymPresent.AddRange(symResponse1);
					}
				}
				if (tempItem.Contains("主诉:"))
				{
					if (item.Contains("癌") || item.Contains("CA") || item.Contains("肉瘤") || item.Contains("白血病") || item.Contains("霍奇金病") || item.Contains("威尔姆氏瘤") || item.Contains("肾母细胞瘤")
						|| item.Contains("黑色素瘤") || item.Contains("颗粒细胞瘤") || item.Contains("尤文氏瘤") || item.Contains("恶性血管内皮细胞瘤") || item.Contains("乳房派杰氏病")
						|| item.Contains("视网膜细胞瘤") || item.Contains("精原细胞瘤") || item.Contains("枯根勃氏瘤"))
					{
						isCancer = false;
						//过滤未得到初诊项目
					}
					else if (!positiveSymPresent.Exists(e => e.Id == 351))
					{
						//年龄<5 
						if (!positiveSymPresent.Exists(e => e.Id == 3))
						{
							onsetCount = positiveSymPresent.Count;
						}

					}
				}
				else if (tempItem.Contains("辅助检查:") || tempItem.Contains("辅助检查化验及其他检查:") || tempItem.Contains("实验室及特殊检查:") || tempItem.Contains("实验室及器械检查:")
					|| tempItem.Contains("实验室检查:") || tempItem.Contains("检验项:") || tempItem.Contains("化验:")
					|| tempItem.Contains("检验及其他检查:") || tempItem.Contains("临床检验:") || tempItem.Contains("临床检查:"))
				{
					tempItem = _helperService.ConvertUnit(tempItem);
					var (testDataDto, testDataExcludeDto) = _function.AnalysisMedicalExamination(tempItem, info.PatientAge, info.Gender, patientInfo);
					// Parsed test data from laboratory sections is filed as past findings.
					positiveTestDataPast.AddRange(testDataDto);
					negativeTestDataResponse.AddRange(testDataExcludeDto);
				}
				else
				{
					//望闻问切
					if (tempItem.Contains("望闻问切(舌/脉):") || tempItem.Contains("中医四诊:"))
					{
						//望闻问切病史描述只有句子没有,直接解析，会出现问题
						tempItem = tempItem.Replace("望闻问切(舌/脉):", "").Replace("中医四诊:", "");
						var (symResponse1, excludeSym1) = _function.AnalysisElements(tempItem, 1);
						positiveSymPresent.AddRange(symResponse1);
						negativeSymResponse.AddRange(excludeSym1);
					}
					// For non-diagnosis sections: physical-exam text yields present vital signs,
					// present-illness text yields present vital signs and test data, and any other
					// section goes to JudgePersonalHistory as past. The stripped
					// traditional-examination text also reaches the last branch.
					if (!tempItem.Contains("诊断:"))
					{
						if (tempItem.Contains("体格检查:") || tempItem.Contains("查体:") || tempItem.Contains("专科检查:") || tempItem.Contains("专科体检:") || tempItem.Contains("体检:"))
						{
							positiveSymPresent.AddRange(_function.AnalysisVitalSigns(tempItem, info.PatientAge, true, false));
						}
						else if (tempItem.Contains("现病史:"))
						{
							//体格检查、现病史:
							var vitalSignsList_ = _function.AnalysisVitalSigns(tempItem, info.PatientAge, true, false);
							positiveSymPresent.AddRange(vitalSignsList_);
							//现病史里需要排除的体格检查等信息的体格计量和文本等参数的统一
							tempItem = _helperService.ConvertUnit(tempItem);
							var (testDataDto, testDataExcludeDto) = _function.AnalysisMedicalExamination(tempItem, info.PatientAge, info.Gender, patientInfo);
							positiveTestDataPresent.AddRange(testDataDto);
							negativeTestDataResponse.AddRange(testDataExcludeDto);
						}
						else
						{
							positiveSymPast.AddRange(_helperService.JudgePersonalHistory(tempItem));
						}
					}
				}
			}

			if (isCancer)
			{
				_helperService.JudgeOnset(positiveSymPresent, caseTitleList, info.IsAnalysisOnsetDisease, onsetCount, info.Gender, info.OnsetDiseasePriority);
			}
			// Both vital-sign lists are merged into both the present and the past positives.
			_helperService.AnalysisResultJudgeFirst(positiveSymPresent, vitalSignsList, false);
			_helperService.AnalysisResultJudgeFirst(positiveSymPresent, vitalSignsValueList, false);
			_helperService.AnalysisResultJudgeFirst(positiveSymPast, vitalSignsList, false);
			_helperService.AnalysisResultJudgeFirst(positiveSymPast, vitalSignsValueList, false);

			// 去除特定重复项数据的重复信息
			_helperService.SpecialSymDuplicateRemoval(positiveSymPresent);
			_helperService.MenopauseScreenOnset(positiveSymPresent);//闭经，月经、月经不调，月经失调，月经紊乱，相关隔断最近日期分解与现病史的月经初潮最近日期作比较，并且进行判断；2周期相同的日期分解，则进行去重

			// 妊娠筛查
			_helperService.PregnantScreen(positiveSymPresent, info.IsPregnant, info.Gender);
			//增加附加
			_helperService.AdditionalSym(positiveSymPresent);
			// 病史互换
			_helperService.MedicalHistoryExchange(positiveSymPresent, positiveSymPast);
			// 本次病例和历史病例的正向项按照初诊和复诊确认
			var positivePresentList = _helperService.ReturnResultEdit(positiveSymPresent, positiveTestDataPresent);
			var positivePastList = _helperService.ReturnResultEdit(positiveSymPast, positiveTestDataPast);
			// Run after both positive lists are combined with their test data, so repeats are
			// screened on the final lists.
			_helperService.ScreenRepeat(positivePresentList, positivePastList);
			var negativeList = _helperService.ReturnResultEdit(negativeSymResponse, negativeTestDataResponse);

			// 性别筛选
			_helperService.SymFilterByGender(positivePresentList, info.Gender);
			_helperService.SymFilterByGender(positivePastList, info.Gender);
			_helperService.SymFilterByGender(negativeList, info.Gender);
			return new AnalysisOutpatientDepartmentCasePartResponse()
			{
				PositiveSymPresent = positivePresentList,
				PositiveSymPast = positivePastList,
				NegativeSym = negativeList
			};
		}

		/// <summary>
		/// Sentence-level analysis of a short clinic note. The text before any diagnosis is split
		/// into sentences; each sentence is parsed for elements, onset, vital signs and test data.
		/// Sentences that add no positive result are reported back. The result carries
		/// de-duplicated positives, negatives, constitution diseases and two warning texts.
		/// </summary>
		public AnalysisClinicCaseResponse AnalysisClinicCase(AnalysisClinicCaseRequest info)
		{
			info.PatientAge = _helperService.AgeMultiUnit(info.PatientAge);

			//基础生命体征
			List<SymDto> positiveVitalSigns = new List<SymDto>();

			// Positives from the structured vital-sign values, used later for conflict tips and
			// merging.
			positiveVitalSigns = _function.AnalysisVitalSignsValue(info.VitalSignsValueModel, info.PatientAge, true);

			List<SymDto> positiveSymResponse = new List<SymDto>();
			List<SymDto> negativeSymResponse = new List<SymDto>();
			List<string> noResultTextList = new List<string>();
			List<SymDto> positiveSym = new List<SymDto>();
			List<SymDto> negativeSym = new List<SymDto>();

			// Full-width colons after 诊断 become ASCII so one search finds either form. Everything
			// from the first "诊断:" on is dropped. Example: "头痛三天，发热。诊断:感冒" becomes "头痛三天，发热。".
			info.CaseText = info.CaseText.Replace("诊断：", "诊断:");
			if (info.CaseText.Contains("诊断:"))
			{
				info.CaseText = info.CaseText.Substring(0, info.CaseText.IndexOf("诊断:"));
			}
			// Splits on full-width and ASCII sentence punctuation, dropping empty pieces.
			List<string> strings = info.CaseText.Split(new char[] { '。', ',', '，', '；', ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

			strings.ForEach(item =>
			{
				// Snapshot of the accumulated positive count; if it is unchanged after this
				// sentence, the sentence produced nothing.
				int count_1 = positiveSymResponse.Count;
				var (symResponse1, excludeSym1) = _function.AnalysisElements(item, 0);
				positiveSym.AddRange(symResponse1);
				negativeSym.AddRange(excludeSym1);
				// 另外分析年龄段相关的症状超限
				// 目前模型只处理老年病相关症状
				_helperService.JudgeOnset(positiveSym, strings.ToList(), info.IsAnalysisOnsetDisease, positiveSym.Count, info.Gender, info.OnsetDiseasePriority);

				positiveSym.AddRange(_function.AnalysisVitalSigns(item, info.PatientAge, true, false));
				// The whole truncated case text is passed where the section methods pass
				// patientInfo.
				var (testDataDto, testDataExcludeDto) = _function.AnalysisMedicalExamination(item, info.PatientAge, info.Gender, info.CaseText);
				positiveSymResponse.AddRange(_helperService.ReturnResultEdit(positiveSym, testDataDto));
				negativeSymResponse.AddRange(_helperService.ReturnResultEdit(negativeSym, testDataExcludeDto));
				// Example: for sentences "头痛" and "天气好", if only the first yields a symptom, "天气好"
				// is returned in NoResultTextList.
				if (count_1 == positiveSymResponse.Count)
				{
					noResultTextList.Add(item);
				}
				// Reset so each sentence's lists start empty; the results already live in the
				// response lists.
				positiveSym = new List<SymDto>();
				negativeSym = new List<SymDto>();
			});
			// Keeps only the first element for each Id: FindIndex returns the first matching
			// position, so later duplicates fail the equality. Example: ids [5, 7, 5] become [5,
			// 7].
			positiveSymResponse = positiveSymResponse.Where((x, i) => positiveSymResponse.FindIndex(z => z.Id == x.Id) == i).ToList();
			// The tips are computed before merging, so value-derived and text-derived vital signs
			// are still separate.
			string tipsText = _helperService.VitalSignsConflictTips(positiveVitalSigns, positiveSymResponse);
			_helperService.AnalysisResultJudgeFirst(positiveSymResponse, positiveVitalSigns, false);

			//性别过滤 positiveSymResponse
			_helperService.SymFilterByGender(positiveSymResponse, info.Gender);
			// 妊娠筛查
			_helperService.PregnantScreen(positiveSymResponse, info.IsPregnant, info.Gender);

			string conflictTipsText = "";
			// Either a gender conflict or an age conflict among the positive ids sets the warning
			// text.
			if (_helperService.SymAndGenderConflict(positiveSymResponse.Select(e => e.Id).ToList(), info.Gender) || _helperService.SymAndAgeConflict(positiveSymResponse.Select(e => e.Id).ToList(), info.PatientAge))
			{
				conflictTipsText = "注意：性别或年龄与当前病史冲突！";
			}
			//中医病历数据
			var (caseTitleList, patientInfo) = _helperService.TitleSplit(info.CaseText, _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheTitleName));
			List<IllDto> illConstitutions = new List<IllDto>();
			foreach (var item in caseTitleList)
			{
				if (item.Contains("体质:"))
				{
					illConstitutions = _function.AnalysisIllConstitution(item);
					break;
				}
			}



			return new AnalysisClinicCaseResponse()
			{
				PositiveSym = positiveSymResponse,
				NegativeSym = negativeSymResponse,
				IllConstitution = illConstitutions,
				NoResultTextList = noResultTextList,
				TipsText = tipsText,
				ConflictTipsText = conflictTipsText
			};
		}

		/// <summary>
		/// 判断是否体征重复检查
		/// </summary>
		/// <returns></returns>
		public List<VitalSignIsInspectRepeatResponse> VitalSignIsInspectRepeat(VitalSignIsInspectRepeatRequest info)
		{
			// Only sections whose text contains one of these titles followed by a colon are
			// scanned for vital-sign readings.
			List<string> repeatTitle = new List<string> { "现病史", "体格检查", "生命体征", "专科检查", "专科查体", "专科体检", "体检", "查体" };
			var titleList = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheTitleName);
			var (caseTitleList, patientInfo) = _helperService.TitleSplit(info.CaseText, titleList);
			List<VitalSignIsInspectRepeatResponse> response = new List<VitalSignIsInspectRepeatResponse>();
			// Six fixed result entries, one per vital sign; later code finds each by Name with
			// First, so the names must match the dictionary keys below.
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "体温" });
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "血压" });
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "心率" });
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "血氧" });
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "血糖" });
			response.Add(new VitalSignIsInspectRepeatResponse() { Name = "呼吸" });
			//symbol
			Dictionary<string, List<string>> symbolUnitDictionary = new Dictionary<string, List<string>>();
			//unit
			Dictionary<string, List<string>> unitDictionary = new Dictionary<string, List<string>>();
			// Aliases per vital sign, matched as substrings of upper-cased text, so a
			// single-letter alias such as P also matches inside BP.
			symbolUnitDictionary.Add("体温", new List<string>() { "体温", "T", "最高温", "最低温" });
			symbolUnitDictionary.Add("血压", new List<string>() { "血压", "BP" });
			symbolUnitDictionary.Add("心率", new List<string>() { "心率", "心律", "P" });
			symbolUnitDictionary.Add("血氧", new List<string>() { "血氧饱和度", "血氧", "SO2" });
			symbolUnitDictionary.Add("血糖", new List<string>() { "血糖", "GLU" });
			symbolUnitDictionary.Add("呼吸", new List<string>() { "呼吸", "R" });


			// Units per vital sign, written in upper case because they are compared against
			// upper-cased text.
			unitDictionary.Add("体温", new List<string>() { "摄氏度", "℃", "度" });
			unitDictionary.Add("血压", new List<string>() { "MMHG" });
			unitDictionary.Add("心率", new List<string>() { "次/分" });
			unitDictionary.Add("血氧", new List<string>() { "%" });
			unitDictionary.Add("血糖", new List<string>() { "MMOL/L" });
			unitDictionary.Add("呼吸", new List<string>() { "次/分" });
			for (int i = 0; i < caseTitleList.Count; i++)
			{
				if (repeatTitle.Any(e => caseTitleList[i].Contains(e + ":")))
				{
					var originalSentence = caseTitleList[i];
					// Greek mu is swapped for a placeholder before ToUpper, which would turn it
					// into capital Mu, and is restored afterwards as the micro sign.
					var newSentence = originalSentence.Replace("μ", "Special");
					newSentence = newSentence.ToUpper().Replace("SPECIAL", "µ");
					newSentence = _commonHelper.ToDBC(newSentence);

					string title = "";
					// The first cached title followed by an ASCII or full-width colon names the
					// section; it is stripped from each reading's CaseText.
					var titleSym = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheTitleName).Where(e => newSentence.Contains(e + ":") || newSentence.Contains(e + "：")).ToList();
					if (titleSym.Count > 0)
					{
						title = titleSym[0];
					}
					// Both versions are split on the same separators so piece j of each is
					// expected to line up. Offsets found in the normalised piece are reused on the
					// original piece.
					var originalSentenceList = originalSentence.Split(new char[] { ',', '，', '?', '？', '。', '、', '；', ';' }, StringSplitOptions.RemoveEmptyEntries);
					var newSentenceList = newSentence.Split(new char[] { ',', '，', '?', '？', '。', '、', '；', ';' }, StringSplitOptions.RemoveEmptyEntries);
					for (int j = 0; j < newSentenceList.Length; j++)
					{
						string newString = newSentenceList[j];
						string oldString = originalSentenceList[j];


						// Vital signs with at least one alias present in this piece; each present
						// alias is then handled in turn.
						var filter = symbolUnitDictionary.Where(e => e.Value.Where(s => newString.ToUpper().Contains(s)).Count() > 0).ToList();
						if (filter.Count > 0)
						{
							foreach (var item in filter)
							{
								foreach (var symItem in item.Value.Where(e => newString.ToUpper().Contains(e)).ToList())
								{
									var unitList = unitDictionary[item.Key].Where(e => newString.ToUpper().Contains(e)).ToList();

									originalSentence = oldString;
									string unitName = "";
									string originalSentence1 = "";
									String symbol = "";
									VitalSignIsInspectRepeatResponseSon son = null;
									// The reading window starts at the alias; unitStartIndex
									// starts there too, despite its name.
									int symbolStartIndex = newString.ToUpper().IndexOf(symItem);
									int symbolEndIndex = 0;
									int symbolLength = symItem.Length;
									int unitStartIndex = newString.ToUpper().IndexOf(symItem);
									int unitEndIndex = 0;
									unitName = "";
									// The first listed unit fixes the end; a later unit replaces
									// it only when it falls after the alias and before the current
									// end. Example: "体温36.5度" with unit "度" gives end index 6.
									foreach (var unit in unitList)
									{
										int index1 = newString.ToUpper().IndexOf(unit);
										if ((index1 > unitStartIndex && index1 < unitEndIndex) || unitEndIndex == 0)
										{
											symbol = unit;
											unitEndIndex = index1;
											symbolEndIndex = index1;
											unitName = unit;
										}
									}
									// A unit found after the window start delimits the reading;
									// otherwise the fixed-width fallback below is used.
									if (unitEndIndex > 0)
									{
										if (unitEndIndex + symbol.Length - unitStartIndex <= 0)
										{
											continue;
										}
										// From the alias to the end of the unit. Example:
										// "体温36.5度" with start 0, end 6 and unit length 1 gives
										// Substring(0, 7), the whole reading.
										var word = newString.Substring(unitStartIndex, unitEndIndex + symbol.Length - unitStartIndex);
										if (_commonHelper.IsContainDigit(word))
										{
											originalSentence = oldString.Substring(symbolStartIndex, symbolEndIndex - symbolStartIndex + unitName.Length);
											// The same original text already recorded for this
											// vital sign is not added twice.
											if (response.Where(e => e.Name == item.Key).First().RepeatList.Where(e => e.OriginalSentence == originalSentence).Count() > 0)
											{
												continue;
											}
											// The matched text is removed from both pieces so a
											// later alias in the same piece cannot match it again.
											newString = newString.Replace(word, "");
											oldString = oldString.Replace(originalSentence, "");
											son = new VitalSignIsInspectRepeatResponseSon()
											{
												TitleName = title,
												CaseText = word.Replace(title + ":", "").Replace(title + "：", ""),
												OriginalSentence = originalSentence
											};
										}
									}
									else if (Regex.Replace(symItem, "[^a-zA-Z]+", "").Length == 0)//symbol
									{
										string word = "";
										// Blood pressure takes 6 to 8 characters after the alias,
										// other signs 2 to 5, the largest that fits. Example:
										// "血压120/80" has 6 characters left, so the window is
										// "120/80".
										if (item.Key == "血压")
										{
											if (newString.Length - (unitStartIndex + symbolLength) >= 8)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 8);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 8);
											}
											else if (newString.Length - (unitStartIndex + symbolLength) >= 7)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 7);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 7);
											}
											else if (newString.Length - (unitStartIndex + symbolLength) >= 6)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 6);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 6);
											}
										}
										else
										{
											if (newString.Length - (unitStartIndex + symbolLength) >= 5)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 5);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 5);
											}
											else if (newString.Length - (unitStartIndex + symbolLength) >= 4)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 4);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 4);
											}
											else if (newString.Length - (unitStartIndex + symbolLength) >= 3)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 3);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 3);
											}
											else if (newString.Length - (unitStartIndex + symbolLength) >= 2)
											{
												word = newString.Substring(unitStartIndex + symbolLength, 2);
												originalSentence1 = oldString.ToUpper().Substring(unitStartIndex + symbolLength, 2);
											}
										}


										// Scans the window backwards for the last digit, so the
										// reading ends at it; position 0 is never checked.
										// Example: "体温36.5" gives window "36.5", digit '5' at k=3,
										// and Substring(0, 6) is "体温36.5".
										for (int k = word.Length - 1; k > 0; k--)
										{
											if (Regex.IsMatch(word[k].ToString(), @"^\d+$"))
											{
												var testVitalSignsResultText = newString.Substring(unitStartIndex, k + (symbolLength + 1));
												// The chained assignment also leaves
												// originalSentence1 holding the original-text match.
												var testVitalSignsResultTextResult = originalSentence1 = oldString.ToUpper().Substring(unitStartIndex, k + (symbolLength + 1));
												newString = newString.Replace(testVitalSignsResultText, "");
												oldString = oldString.Replace(testVitalSignsResultTextResult, "");
												son = new VitalSignIsInspectRepeatResponseSon()
												{
													TitleName = title,
													CaseText = testVitalSignsResultText.Replace(title + ":", "").Replace(title + "：", ""),
													OriginalSentence = testVitalSignsResultTextResult
												};
												break;
											}
										}
									}
									if (son != null)
									{
										bool isRepeat = false;
										// Readings are compared by their leading number; for blood
										// pressure the number after '/' is compared as well, so
										// 120/80 and 120/90 count as different.
										var splitString = _helperService.SplitFrontNumber(son.CaseText);
										string splitStringSecond = "";
										if (item.Key.Equals("血压"))
										{
											var stringArray = son.CaseText.Split('/');

											if (stringArray.Length >= 2)
											{
												splitStringSecond = _helperService.SplitFrontNumber(stringArray[1]);
											}
										}
										var repeatResult = response.Where(e => e.Name == item.Key).First().RepeatList;
										foreach (var element in repeatResult)
										{
											var otherSplitString = _helperService.SplitFrontNumber(element.CaseText);
											string otherSplitStringSecond = "";
											if (item.Key.Equals("血压"))
											{
												var stringArray = element.CaseText.Split('/');

												if (stringArray.Length >= 2)
												{
													otherSplitStringSecond = _helperService.SplitFrontNumber(stringArray[1]);
												}
											}
											if (splitString == otherSplitString && splitStringSecond == otherSplitStringSecond)
											{
												isRepeat = true;
												break;
											}
										}
										// Only a value not already present for this vital sign is
										// recorded.
										if (!isRepeat)
										{
											response.Where(e => e.Name == item.Key).First().RepeatList.Add(son);
										}
									}
								}
							}
						}
					}
				}
			}
			// Entries with an empty RepeatList mean that vital sign was not found in the scanned
			// sections.
			return response;
		}

		public CaseTitleContentExtractionResponse CaseTitleContentExtraction(string caseText, List<TitleDto> titles, List<string> excludeTitles)
		{
			// Section contents come from the function object; vital-sign readings found by the
			// repeat check only fill PatientVitalSing when it came back empty.
			var (recordText, patientInfo) = _function.CaseTitleContentExtraction(caseText, titles, excludeTitles);
			var repeatResponse = VitalSignIsInspectRepeat(new VitalSignIsInspectRepeatRequest() { CaseText = caseText });
			string vitalSignText = "";
			foreach (var item in repeatResponse)
			{
				if (item.RepeatList.Count == 0)
				{
					continue;
				}
				// Readings of different vital signs, and readings within one sign, are all joined
				// with the enumeration comma 、.
				if (vitalSignText.Length > 0)
				{
					vitalSignText += "、";
				}
				string sentences = string.Join('、', item.RepeatList.Select(e => e.OriginalSentence).ToList());
				if (item.Name == "体温")
				{
					// 摄氏度 must be replaced before the bare 度, otherwise it would become 摄氏℃.
					// Example: "体温36.5度" becomes "体温36.5℃".
					vitalSignText += sentences.Replace("摄氏度", "℃").Replace("度", "℃");
				}
				else
				{
					vitalSignText += sentences;
				}
			}
			recordText.PatientVitalSing = recordText.PatientVitalSing.Length == 0 ? vitalSignText : recordText.PatientVitalSing;
			return new CaseTitleContentExtractionResponse()
			{
				RecordText = recordText,
				PatientInfo = patientInfo
			};
		}

		/// <summary>
		/// Splits a case into its titled sections and fills one list per table field. Symptom and
		/// diagnosis lists come from full outpatient analysis of each section; structured entries
		/// come from AnalysisTableEntries with a category code. route filters symptoms by SymType
		/// as described at AnalysisSymToTitle. Every list is de-duplicated by Id on return.
		/// </summary>
		public AnalysisAllTableEntriesResponse AnalysisAllTableEntries(string caseText, string patientAge, int gender, int route = 3)
		{
			// Cached ids used to split the traditional-symptom list into tongue and pulse lists
			// after the loop.
			var tongueSymList = _cacheHelper.GetValue<List<SymCacheDto>>(_cacheHelper.CacheTongueDiagnosis).Select(e => e.Id).ToList();
			var pulseSymList = _cacheHelper.GetValue<List<SymCacheDto>>(_cacheHelper.CachePulseDiagnosis).Select(e => e.Id).ToList();
			//the case title
			List<string> titleList = new List<string>() { "诊断结果", "初步诊断", "鉴别诊断", "诊断依据", "西医诊断", "既有诊断", "诊断", "主诉", "现病史", "既往病史", "既往史", "病史", "中医四诊", "望闻问切(舌/脉)", "望闻问切", "舌诊", "脉诊", "生命体征", "体格检查", "专科检查", "专科查体", "专科体检", "体检", "查体"
						,"辅助检查化验及其他检查", "实验室及特殊检查", "实验室及器械检查", "检验及其他检查", "实验室检查", "试验室检查", "辅助检查", "临床检验", "临床检查", "检验项"
						,"西药", "处置","诊疗经过","诊疗方案","诊治方案","治疗经过","治疗方案","诊治经过"
						,"中医体质","中医症状","中医证素","中医证候","中医治则","中药方剂","中药"};
			// Treatment titles route sections to the wop entries; the laboratory titles route to
			// chk and lab entries.
			List<string> medrxChk = new List<string>() { "处置:", "诊疗经过:", "诊疗方案:", "诊治方案:", "治疗经过:", "治疗方案:", "诊治经过:" };
			List<string> titleLab = new List<string>() { "辅助检查化验及其他检查:", "实验室及特殊检查:", "实验室及器械检查:", "检验及其他检查:", "实验室检查:", "试验室检查:", "辅助检查:", "临床检验:", "临床检查:", "检验项:" };
			// Full-width parentheses are normalised so the title 望闻问切(舌/脉) in the list can match.
			caseText = caseText.Replace("（", "(").Replace("）", ")");
			//病例切割荟萃的标题的内容,其中的患者信息标题不参与到tableEntries解析
			var (caseTitleList, patientInfo) = _helperService.TitleSplit(caseText, titleList);
			// The patient-information section is not analysed for table entries.
			caseTitleList.RemoveAll(e => e.Contains("患者信息:"));
			List<AnalysisTableDto> chiefComplaintSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowIllHistorySym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> chineseChiefComplaintSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> previousHistorySym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> vitalSignsSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> healthCheckupSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> auxiliaryExaminationSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> clinicalExaminationSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> tcmSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> tongueDiagnosisSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pulseDiagnosisSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> tcmConstitutionSym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> diagnosisIll = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveChk = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveDru = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveHer = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveLab = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveMed = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveWop = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positivePre = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveSyn = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveSnf = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveTre = new List<AnalysisTableDto>();
			List<AnalysisTableDto> positiveFmu = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowPositiveChk = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowPositiveDru = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowPositiveIll = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowPositiveLab = new List<AnalysisTableDto>();
			List<AnalysisTableDto> nowPositiveWop = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pastPositiveChk = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pastPositiveDru = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pastPositiveIll = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pastPositiveLab = new List<AnalysisTableDto>();
			List<AnalysisTableDto> pastPositiveWop = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historySym = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historyPositiveChk = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historyPositiveDru = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historyPositiveIll = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historyPositiveLab = new List<AnalysisTableDto>();
			List<AnalysisTableDto> historyPositiveWop = new List<AnalysisTableDto>();
			var showBlacklist = _cacheHelper.GetValue<List<int>>(_cacheHelper.CacheAidShield);
			// Each section passes through two independent if-chains: the first fills the symptom
			// and diagnosis lists, and the second fills the structured entry lists. One section
			// can feed both.
			for (int i = 0; i < caseTitleList.Count; i++)
			{
				//显示荟萃提取症状
				if (caseTitleList[i].Contains("主诉:"))
				{
					// Order in this chain matters because titles contain each other: the bare 诊断
					// and 病史 checks sit after the longer titles that include them.
					AnalysisSymToTitle(chiefComplaintSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("现病史:"))
				{
					AnalysisSymToTitle(nowIllHistorySym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("中医四诊:") || caseTitleList[i].Contains("望闻问切:") || caseTitleList[i].Contains("望闻问切(舌/脉):"))
				{
					AnalysisSymToTitle(chineseChiefComplaintSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("既往史:") || caseTitleList[i].Contains("既往病史:"))
				{
					AnalysisSymToTitle(previousHistorySym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("生命体征:"))
				{
					AnalysisSymToTitle(vitalSignsSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("体格检查:") || caseTitleList[i].Contains("专科检查:") || caseTitleList[i].Contains("专科查体:") || caseTitleList[i].Contains("专科体检:") || caseTitleList[i].Contains("体检:") || caseTitleList[i].Contains("查体:"))
				{
					AnalysisSymToTitle(healthCheckupSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("辅助检查化验及其他检查:") || caseTitleList[i].Contains("实验室及特殊检查:") || caseTitleList[i].Contains("实验室及器械检查:") || caseTitleList[i].Contains("检验及其他检查:") || caseTitleList[i].Contains("实验室检查:")
					|| caseTitleList[i].Contains("试验室检查:") || caseTitleList[i].Contains("辅助检查:"))
				{
					AnalysisSymToTitle(auxiliaryExaminationSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("临床检验:") || caseTitleList[i].Contains("临床检查:") || caseTitleList[i].Contains("检验项:"))
				{
					AnalysisSymToTitle(clinicalExaminationSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("中医症状:") || caseTitleList[i].Contains("舌诊:") || caseTitleList[i].Contains("脉诊:"))
				{
					AnalysisSymToTitle(tcmSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("中医体质:"))
				{
					AnalysisSymToTitle(tcmConstitutionSym, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("诊断结果:") || caseTitleList[i].Contains("初步诊断:") || caseTitleList[i].Contains("鉴别诊断:") || caseTitleList[i].Contains("诊断依据:")
					|| caseTitleList[i].Contains("西医诊断:") || caseTitleList[i].Contains("既有诊断:") || caseTitleList[i].Contains("诊断:"))
				{
					// Diagnosis sections yield diseases from the outpatient analysis's PositiveIll
					// instead of symptoms.
					AnalysisIllToTitle(diagnosisIll, caseTitleList[i], patientAge, gender, route);
				}
				else if (caseTitleList[i].Contains("病史:"))
				{
					// A bare 病史 section is analysed twice, retitled as present illness and as past
					// history, so its symptoms appear in both lists.
					AnalysisSymToTitle(nowIllHistorySym, caseTitleList[i].Replace("病史:", "现病史:"), patientAge, gender, route);
					AnalysisSymToTitle(previousHistorySym, caseTitleList[i].Replace("病史:", "既往史:"), patientAge, gender, route);
				}
				// 显示西医所有结构化字段
				// "现病史:" also holds "病史:", so a bare "病史:" here excludes the present illness.
				if (caseTitleList[i].Contains("既往史:") || caseTitleList[i].Contains("既往病史:") || (caseTitleList[i].Contains("病史:") && !caseTitleList[i].Contains("现病史:")))
				{
					// Past-history sections give ill, wop, lab, chk and dru entries, with the
					// category code passed to AnalysisTableEntries.
					pastPositiveIll.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "ill"));
					pastPositiveWop.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "wop"));
					pastPositiveLab.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "lab"));
					pastPositiveChk.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "chk"));
					pastPositiveDru.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "dru"));
				}
				else if (caseTitleList[i].Contains("现病史:") || caseTitleList[i].Contains("病史:"))
				{
					// Present-illness sections give the same five categories into the now lists.
					nowPositiveIll.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "ill"));
					nowPositiveWop.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "wop"));
					nowPositiveLab.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "lab"));
					nowPositiveChk.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "chk"));
					nowPositiveDru.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "dru"));
				}
				else if (caseTitleList[i].Contains("中医证候:"))
				{
					positiveSyn.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "syn"));
				}
				else if (caseTitleList[i].Contains("中医证素:"))
				{
					positiveSnf.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "snf"));
				}
				else if (medrxChk.Any(e => caseTitleList[i].Contains(e)))
				{
					// Treatment-process sections give only wop entries.
					positiveWop.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "wop"));
				}
				else if (caseTitleList[i].Contains("西药:"))
				{
					// Western-drug sections give both dru and fmu entries.
					positiveDru.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "dru"));
					positiveFmu.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "fmu"));
				}
				else if (caseTitleList[i].Contains("中医治则:"))
				{
					positiveTre.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "tre"));
				}
				else if (caseTitleList[i].Contains("中药方剂:"))
				{
					positivePre.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "pre"));
				}
				else if (caseTitleList[i].Contains("中药:"))
				{
					positiveHer.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "her"));
				}
				else if (titleLab.Any(e => caseTitleList[i].Contains(e)))
				{
					// Laboratory sections give both chk and lab entries.
					positiveChk.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "chk"));
					positiveLab.AddRange(_function.AnalysisTableEntries(caseTitleList[i], "lab"));
				}
			}
			// Traditional symptoms are split three ways: ids in the cached tongue list, ids in the
			// pulse list, and the rest. An id in both cached lists goes to both.
			tongueDiagnosisSym.AddRange(tcmSym.Where(e => tongueSymList.Contains(e.Id)).ToList());
			pulseDiagnosisSym.AddRange(tcmSym.Where(e => pulseSymList.Contains(e.Id)).ToList());
			tcmSym.RemoveAll(e => tongueSymList.Contains(e.Id) || pulseSymList.Contains(e.Id));
			// The history lists are present entries followed by past ones, so after de-duplication
			// an id found in both keeps its present-illness instance.
			historySym.AddRange(nowIllHistorySym);
			historySym.AddRange(previousHistorySym);
			historyPositiveIll.AddRange(nowPositiveIll);
			historyPositiveIll.AddRange(pastPositiveIll);
			historyPositiveWop.AddRange(nowPositiveWop);
			historyPositiveWop.AddRange(pastPositiveWop);
			historyPositiveLab.AddRange(nowPositiveLab);
			historyPositiveLab.AddRange(pastPositiveLab);
			historyPositiveChk.AddRange(nowPositiveChk);
			historyPositiveChk.AddRange(pastPositiveChk);
			historyPositiveDru.AddRange(nowPositiveDru);
			historyPositiveDru.AddRange(pastPositiveDru);
			// GroupBy keeps groups in first-seen order and First picks the earliest entry for each
			// Id.
			return new AnalysisAllTableEntriesResponse()
			{
				ChiefComplaintSym = chiefComplaintSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowIllHistorySym = nowIllHistorySym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				ChineseChiefComplaintSym = chineseChiefComplaintSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PreviousHistorySym = previousHistorySym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				VitalSignsSym = vitalSignsSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HealthCheckupSym = healthCheckupSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				AuxiliaryExaminationSym = auxiliaryExaminationSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				ClinicalExaminationSym = clinicalExaminationSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				TCMSym = tcmSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				TongueDiagnosisSym = tongueDiagnosisSym,
				PulseDiagnosisSym = pulseDiagnosisSym,
				TCMConstitutionSym = tcmConstitutionSym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				DiagnosisIll = diagnosisIll.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveChk = positiveChk.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveDru = positiveDru.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveHer = positiveHer.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveLab = positiveLab.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveMed = positiveMed.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveWop = positiveWop.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositivePre = positivePre.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveSyn = positiveSyn.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveSnf = positiveSnf.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveTre = positiveTre.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PositiveFmu = positiveFmu.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowPositiveChk = nowPositiveChk.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowPositiveDru = nowPositiveDru.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowPositiveIll = nowPositiveIll.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowPositiveLab = nowPositiveLab.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				NowPositiveWop = nowPositiveWop.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PastPositiveChk = pastPositiveChk.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PastPositiveDru = pastPositiveDru.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PastPositiveIll = pastPositiveIll.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PastPositiveLab = pastPositiveLab.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				PastPositiveWop = pastPositiveWop.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistorySym = historySym.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistoryPositiveChk = historyPositiveChk.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistoryPositiveDru = historyPositiveDru.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistoryPositiveIll = historyPositiveIll.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistoryPositiveLab = historyPositiveLab.GroupBy(e => e.Id).Select(e => e.First()).ToList(),
				HistoryPositiveWop = historyPositiveWop.GroupBy(e => e.Id).Select(e => e.First()).ToList()
			};
		}

		/// <summary>
		/// Runs the full outpatient analysis on one section and appends its positive symptoms, as
		/// table rows, to dtos. Ids already present are skipped, so repeated calls on one list
		/// never duplicate an Id. route 2 keeps symptoms whose SymType contains J or W, route 1
		/// keeps those containing neither, and any other value keeps all.
		/// </summary>
		public void AnalysisSymToTitle(List<AnalysisTableDto> dtos, string caseText, string patientAge, int gender, int route = 3)
		{
			// Only text, gender and age are set; the other request fields keep their defaults.
			AnalysisOutpatientDepartmentCaseRequest info = new AnalysisOutpatientDepartmentCaseRequest()
			{
				CaseText = caseText,
				Gender = gender,
				PatientAge = patientAge
			};
			AnalysisOutpatientDepartmentCaseResponse responseWestern = AnalysisOutpatientDepartmentCase(info);
			List<SymDto> dtoList;
			switch (route)
			{
				case 2:
					dtoList = responseWestern.PositiveSym.Where(e => e.SymType.Contains("J") || e.SymType.Contains("W")).ToList();
					break;
				case 1:
					dtoList = responseWestern.PositiveSym.Where(e => !e.SymType.Contains("J") && !e.SymType.Contains("W")).ToList();
					break;
				default:
					dtoList = responseWestern.PositiveSym;
					break;
			}
			foreach (var item in dtoList)
			{
				if (!dtos.Any(e => e.Id == item.Id))
				{
					dtos.Add(new AnalysisTableDto()
					{
						Id = item.Id,
						Name = item.Name,
						OriginalText = item.OriginalText
					});
				}

			}
		}

		/// <summary>
		/// Same pattern as AnalysisSymToTitle, but it takes the diagnoses in PositiveIll and
		/// applies no route filter.
		/// </summary>
		public void AnalysisIllToTitle(List<AnalysisTableDto> dtos, string caseText, string patientAge, int gender, int route = 3)
		{
			AnalysisOutpatientDepartmentCaseRequest info = new AnalysisOutpatientDepartmentCaseRequest()
			{
				CaseText = caseText,
				Gender = gender,
				PatientAge = patientAge
			};
			AnalysisOutpatientDepartmentCaseResponse responseWestern = AnalysisOutpatientDepartmentCase(info);
			foreach (var item in responseWestern.PositiveIll)
			{
				if (!dtos.Any(e => e.Id == item.Id))
				{
					dtos.Add(new AnalysisTableDto()
					{
						Id = item.Id,
						Name = item.Name,
						OriginalText = item.OriginalText
					});
				}

			}
		}

		/// <summary>
		/// Returns the case text with one titled section's content replaced, or with content
		/// appended. With an empty titleName, or a title that has no colon in the text, the content
		/// is added at the end. Otherwise the text between that title and the next known title is
		/// replaced by titleContent, and the rest of the text is kept after it.
		/// </summary>
		public string CaseTitleContentReplace(string caseText, string titleName, string titleContent)
		{
			if (titleName.Length == 0)
			{
				if (caseText.Length != 0)
				{
					// A line break is added unless the last two characters already contain one.
					// Example: "abc" becomes "abc\r\n" before the content is appended.
					if (caseText.Length < 2 || caseText.Substring(caseText.Length - 2, 2).Contains("\n") == false)
					{
						caseText += "\r\n";
					}
				}
				return caseText + titleContent;
			}
			else
			{
				List<string> titleList = new List<string>() { "诊断结果", "初步诊断", "鉴别诊断", "诊断依据", "诊治经过", "西医诊断", "诊断", "主诉", "现病史", "既往病史", "既往史", "中医四诊", "望闻问切(舌/脉)", "望闻问切"
						, "体格检查", "专科检查", "专科查体", "专科体检", "体检", "查体", "生命体征"
						,"辅助检查化验及其他检查", "实验室及特殊检查", "实验室及器械检查", "检验及其他检查", "实验室检查", "试验室检查", "辅助检查", "临床检验", "临床检查", "检验项"
						,"体质","精神病史","新近药史","个人史", "婚姻史","婚育史", "生育史","家族史","月经史"
						,"化验"
						,"检查计划"
						,"治疗计划"
						,"治疗经过"
						,"诊疗经过"
						,"一般状况","一般情况"
						,"首次病程志"
						,"精神检查"
						,"精神病史"
						,"系统回顾"
						,"住院医师","医师签名","主治医师"
						,"分析总结"
						,"化验"
						,"检查计划"
						,"治疗计划"
						,"一般状况","一般情况"
						,"首次病程志"
						,"精神检查"
						,"精神病史"
						,"系统回顾"
						,"住院医师","医师签名","主治医师"
						,"诊断依据","诊治经过","治疗经过","分析总结","鉴别诊断"
						,"病史"
						,"症状补充"
						,"病史提示"};
				// The target title is added so that its colon is normalised too, even when it is
				// not a standard title.
				titleList.Add(titleName);
				// ASCII colons after titles become full-width, so the searches below need only
				// look for "：".
				titleList.ForEach(e =>
				{
					caseText = caseText.Replace(e + ":", e + "：");
				});
				// Without a colon-terminated title, every occurrence of the bare title text is
				// removed and the content is appended. "\n" is added only for text longer than two
				// characters that ends in neither "\r\n" nor "\n".
				if (caseText.Contains(titleName + "：") == false)
				{
					var newCaseText = caseText.Replace(titleName, "");
					if (newCaseText.Length > 2 && newCaseText.Substring(newCaseText.Length - 2, 2) != "\r\n")
					{
						if (newCaseText.Length > 1 && newCaseText.Substring(newCaseText.Length - 1, 1) != "\n")
						{
							newCaseText += "\n";
						}
					}
					return newCaseText + titleContent;
				}
				else
				{
					if (caseText != titleName)
					{
						titleName += "：";
					}
					var newCaseText = _helperService.CaseTitlePerfect(caseText, titleList, true);
					var titleIndex = newCaseText.IndexOf(titleName);
					// A match that ends a longer title, such as 诊断 inside 初步诊断, is not this section.
					var bareTitleName = titleName.TrimEnd('：');
					// Example: for titleName "诊断：" in "初步诊断：A 诊断：B", the first match at index 2
					// ends the longer title 初步诊断, so the search moves on to the later 诊断：. A match
					// at index 0 is accepted directly.
					while (titleIndex > 0 && titleList.Any(e => e.Length > bareTitleName.Length && newCaseText.Substring(0, titleIndex + bareTitleName.Length).EndsWith(e)))
					{
						titleIndex = newCaseText.IndexOf(titleName, titleIndex + 1);
					}
					var newSentenceStart = "";
					if (titleIndex > -1)
					{
						// The old section body plus everything after it; it is used only to find
						// where the next title starts.
						newSentenceStart = newCaseText.Substring(titleIndex + titleName.Length, newCaseText.Length - (titleIndex + titleName.Length));
					}
					// Finds the smallest position of any known title with a colon in the
					// remainder, or -1 if none. Example: remainder "A 主诉：x 现病史：y" gives the
					// position of 主诉：.
					int nextindex = -1;
					foreach (var item in titleList)
					{
						int index = newSentenceStart.IndexOf($"{item}：");
						if (nextindex == -1 || (index != -1 && index < nextindex))
						{
							nextindex = index;
						}
					}

					// Text before the target title, trimmed at the end; if the title was not
					// found, the whole text is kept and the content is appended.
					var newCaseTextsub = titleIndex == -1 ? caseText : newCaseText.Substring(0, titleIndex).TrimEnd();
					if (newCaseTextsub == "\n")
					{
						newCaseTextsub = "";
					}
					if (newCaseTextsub.Length != 0)
					{
						if (newCaseTextsub.Length < 2 || newCaseTextsub.Substring(newCaseTextsub.Length - 2, 2).Contains("\n") == false)
						{
							newCaseTextsub += "\r\n";
						}
					}
					// The old section body is dropped here; only titleContent follows the earlier
					// text.
					var replacedCaseText = newCaseTextsub + titleContent;
					if (nextindex > -1)
					{
						if (replacedCaseText.Length != 0)
						{
							if (replacedCaseText.Length < 2 || replacedCaseText.Substring(replacedCaseText.Length - 2, 2).Contains("\n") == false)
							{
								replacedCaseText += "\r\n";
							}
						}
						// Everything from the next title on is re-attached on a new line, indented
						// by four spaces.
						replacedCaseText = replacedCaseText + "    " + newSentenceStart.Substring(nextindex, newSentenceStart.Length - nextindex);
					}
					// After trimming, a result that starts with a known title gets a four-space
					// indent, matching the indent given to re-attached sections.
					replacedCaseText = replacedCaseText.TrimStart();
					foreach (var item in titleList)
					{
						if (replacedCaseText.IndexOf(item) == 0)
						{
							replacedCaseText = "    " + replacedCaseText;
							break;
						}
					}
					return replacedCaseText;
				}
			}
		}
	}
}
