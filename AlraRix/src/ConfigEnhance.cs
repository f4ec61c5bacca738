/*
 * Keeps the image-enhancement settings in public fields and moves them to and from an ini file
 * through the GalriTra.Common.Ini helper. Shared settings go through LoadCommonSetting and
 * SaveCommonSetting: the external program paths sit in the DEVICE section, and the last image's
 * borders and base facts sit in Common. One section per device name holds the full filter set,
 * handled by LoadDeviceSetting and SaveDeviceSetting. Each method opens its own Ini on the given
 * path and returns early, changing nothing, when the path or device name is null or empty.
 * Borders, acquisition type and base facts live in both kinds of section, so whichever load runs
 * last decides those fields.
 */
using System;
using System.Windows.Forms;

using GalriTra.Common;

namespace AlraRix
{
	/// <summary>
	/// ClearAll 에서 모든 버퍼를 지워줌. 파라미터 초기화.
	/// 
	/// ========================================================
	/// |																        | 
	/// |      														|
	/// |------Border-----                                    |
	/// |      |  Tam  |        Border(Left,Right,Top,Bottom)|
	/// |      |       |                                     |
	/// |      --------        각각의 pixel 수                |
	/// |															|
	/// |															|
	/// ========================================================
	/// 
	/// Holds all settings in memory: the "Common" section shared by all devices and one section per
	/// device preset, named by the device key.
	/// </summary>
	public class ConfigEnhance
	{

		/// GetAcqType: 1 when the last image came from Acquire, 0 when loaded from a file. Base*: facts
		/// of the last processed source image, recorded by ApplyImageProcessing and saved in "Common".
		public int GetAcqType;
		public int BaseWidth;
		public int BaseHeight;
		public int BaseBpp;
		public int BaseDepth;
		public int BaseChannel;

		public int BorderLeft;		/// left 보더 pixel 수
		public int BorderTop;		/// Top 보더 pixel 수
		public int BorderRight;	/// right 보더 pixel 수
		public int BorderBottom;	/// bottom 보더 pixel 수
		/// <summary>
		/// Brightness, contrast and gamma are plain integers, cleared to 0 and loaded with a
		/// default of 0. No range is enforced in this class.
		/// </summary>
		public int Brightness;
		public int Contrast;
		public int Gamma;
		public bool Invert;

		public bool EnableGaussianBlur;
		public int GaussianBlurSize;
		public bool EnableExtBlur;
		public int ExtBlurSize;
		/// <summary>
		/// 75 is the value used by the initializer, by ClearAll and by the load default, so a
		/// fresh, cleared or keyless setting all give the same sigma.
		/// </summary>
		public int ExtBlurSigma = 75;
		public bool EnableMedianBlur;
		public int MedianBlurSize;
		public bool EnableHiContrast;

		public int HiContrastSize;
		public int HiContrastLevel;
		public bool EnableHiLighting;

		public int HiLightingSize;
		public bool EnableSharpen;
		/// <summary>
		/// Stored as floats through WriteFloat and GetFloat, unlike most sizes and levels, which
		/// are integers.
		/// </summary>
		public float SharpenEdge;
		public float SharpenLevel;
		public bool EnableSharpenEdge;/// Enhance edges within digital images

		public int SharpenEdgeSize;
		public bool EnableSharpenFilter; /// Sharpen filter type
		public int SharpenFilterStrength;
		public bool EnableFastNlMeans;
		public int FastNlMeansStrength;
		public int FastNlMeansTemplateSize;
		public int FastNlMeansSearchSize;
		public bool EnableContrastEnhance; /// Enhanced the contrast of the digital image

		/// Power of two from 2 to 64; the level is stored in real units, the slider holds ten times it.
		public int ContrastEnhanceSize;
		public float ContrastEnhanceLevel;
		public bool EnableScale;
		public int ScaleSize;
		public bool EnableSampling;
		public int SamplingSize;
		public bool EnableReliefHorz;
		/// <summary>
		/// Relief, pre-gamma and T1 levels start at non-zero values (1, 100 and 10), which ClearAll
		/// and the load defaults repeat. The plain sizes start at 0.
		/// </summary>
		public int ReliefHorzLevel = 1;
		public bool EnableReliefVert;
		public int ReliefVertLevel = 1;
		public bool EnablePreGamma;
		public int PreGammaLevel = 100;
		public bool EnableT1;
		public int T1Size;
		public int T1Level = 10;
		public bool EnableDecl;
		public int DeclSize;
		public float DeclWeight;
		public bool PreInvert;
		public bool InvertZero;

		/// <summary>
		/// Paths to the external programs stay empty until LoadCommonSetting fills them, either
		/// from the DEVICE section or from defaults under the startup folder.
		/// </summary>
		public string CtPanoPath = "";
		public string SmartPanoPath = "";
		public string SmartCephPath = "";

		public string LanveZaPath = "";

		/// <summary>
		/// 모든 파라미터를 기본값으로 초기화.
		/// </summary>
		public void ClearAll()
		{
			/// 보더
			BorderLeft = 0;
			BorderTop = 0;
			BorderRight = 0;
			BorderBottom = 0;

			// ClearAll leaves GetAcqType, the Base fields and the program paths untouched. Only
			// borders and image and filter parameters return to defaults.
			Brightness = 0;
			Contrast = 0;
			Gamma = 0;
			Invert = false;

			EnableMedianBlur = false;
			MedianBlurSize = 0;

			EnableGaussianBlur = false;
			GaussianBlurSize = 0;

			EnableExtBlur = false;
			ExtBlurSize = 0;
			ExtBlurSigma = 75;

			EnableHiContrast = false;
			HiContrastSize = 0;
			HiContrastLevel = 0;

			EnableHiLighting = false;
			HiLightingSize = 0;

			EnableSharpen = false;
			SharpenEdge = 0.0f;
			SharpenLevel = 0.0f;

			EnableSharpenEdge = false;
			SharpenEdgeSize = 0;

			EnableSharpenFilter = false;
			SharpenFilterStrength = 0;

			EnableFastNlMeans = false;
			FastNlMeansStrength = 0;
			FastNlMeansTemplateSize = 0;
			FastNlMeansSearchSize = 0;

			EnableContrastEnhance = false;
			ContrastEnhanceSize = 0;
			ContrastEnhanceLevel = 0.0f;

			EnableScale = false;
			ScaleSize = 0;

			EnableSampling = false;
			SamplingSize = 0;

			EnableReliefHorz = false;
			ReliefHorzLevel = 1;

			EnableReliefVert = false;
			ReliefVertLevel = 1;

			EnablePreGamma = false;
			PreGammaLevel = 100;

			EnableT1 = false;
			T1Size = 0;
			T1Level = 10;

			EnableDecl = false;
			DeclSize = 0;
			DeclWeight = 0.0f;

			PreInvert = false;
			InvertZero = false;
		}

		/// <summary>
		/// 공통 셋팅을 읽어 들일 때
		/// </summary>
		/// <param name="iniFile"></param>
		public void LoadCommonSetting(string iniFile)
		{
			// A null or empty path returns before any field changes, so the paths keep their
			// current values, which are empty on a new instance.
			if (String.IsNullOrEmpty(iniFile)) return;

			GalriTra.Common.Ini ini = new GalriTra.Common.Ini(iniFile);

			CtPanoPath = ini.GetString("DEVICE", "CtPanoPath", "");
			SmartPanoPath = ini.GetString("DEVICE", "SmartPanoPath", "");
			SmartCephPath = ini.GetString("DEVICE", "SmartCephPath", "");
			LanveZaPath = ini.GetString("DEVICE", "LanveZaPath", "");

			// A missing key and a key written as an empty string both fall back to the default.
			// With startup folder S, the CT path becomes S\CT\CDX_CT_PANO.exe.
			if (String.IsNullOrEmpty(CtPanoPath))
				CtPanoPath = Application.StartupPath + "\\CT\\CDX_CT_PANO.exe";

			if (String.IsNullOrEmpty(SmartPanoPath))
				SmartPanoPath = Application.StartupPath + "\\HD\\CDX_HD_PANO.exe";

			if (String.IsNullOrEmpty(SmartCephPath))
				SmartCephPath = Application.StartupPath + "\\HD\\CDX_HD_CEPH.exe";

			if (string.IsNullOrEmpty(LanveZaPath))
				LanveZaPath = Application.StartupPath + "\\Xray\\LanveZa.exe";

			// The "Common" section keeps the last image's source and base facts; missing keys
			// become 0.
			string section = "Common";
			GetAcqType     = ini.GetInt(section, "GetAcqType", 0);
			BorderLeft     = ini.GetInt(section, "BorderLeft", 0);
			BorderTop      = ini.GetInt(section, "BorderTop", 0);
			BorderRight    = ini.GetInt(section, "BorderRight", 0);
			BorderBottom   = ini.GetInt(section, "BorderBottom", 0);
			BaseWidth      = ini.GetInt(section, "BaseWidth", 0);
			BaseHeight     = ini.GetInt(section, "BaseHeight", 0);
			BaseBpp        = ini.GetInt(section, "BaseBpp", 0);
			BaseDepth      = ini.GetInt(section, "BaseDepth", 0);
			BaseChannel    = ini.GetInt(section, "BaseChannel", 0);
		}

		/// <summary>
		/// 공통 셋팅을 저장 할 때
		/// </summary>
		/// <param name="iniFile"></param>
		public void SaveCommonSetting(string iniFile)
		{
			// Nothing is written for a null or empty path.
			if (String.IsNullOrEmpty(iniFile)) return;

			GalriTra.Common.Ini ini = new GalriTra.Common.Ini(iniFile);

			// The paths written back include any defaults filled in by LoadCommonSetting, so after
			// a load and a save the DEVICE section names every program explicitly.
			ini.WriteString("DEVICE", "CtPanoPath", CtPanoPath);
			ini.WriteString("DEVICE", "SmartPanoPath", SmartPanoPath);
			ini.WriteString("DEVICE", "SmartCephPath", SmartCephPath);

			ini.WriteString("DEVICE", "LanveZaPath", LanveZaPath);

			// The "Common" section only; device sections in the same file are left as they are.
			string section = "Common";
			// Only acquisition type, borders and base facts go to Common. Brightness, the filters
			// and the other parameters are written only by SaveDeviceSetting.
			ini.WriteInt(section, "GetAcqType", GetAcqType);
			ini.WriteInt(section, "BorderLeft", BorderLeft);
			ini.WriteInt(section, "BorderTop", BorderTop);
			ini.WriteInt(section, "BorderRight", BorderRight);
			ini.WriteInt(section, "BorderBottom", BorderBottom);
			ini.WriteInt(section, "BaseWidth", BaseWidth);
			ini.WriteInt(section, "BaseHeight", BaseHeight);
			ini.WriteInt(section, "BaseBpp", BaseBpp);
			ini.WriteInt(section, "BaseDepth", BaseDepth);
			ini.WriteInt(section, "BaseChannel", BaseChannel);
		}

		/// <summary>
		/// Enhance Setting 파일 to open 하여 device name(key) 가 존재하는지 확인
		/// </summary>
		/// <param name="iniFile"></param>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		public bool IsDeviceExist(string iniFile, string deviceName)
		{
			// Returns false for a null or empty path or name without opening the file. Otherwise
			// the answer is whatever IsSectionExist reports for a section with that name.
			if (String.IsNullOrEmpty(iniFile)) return false;
			if (String.IsNullOrEmpty(deviceName)) return false;

			Ini ini = new Ini(iniFile);

			return ini.IsSectionExist(deviceName);
		}

		/// <summary>
		/// 각 디바이스 별 셋팅을 읽어 들일 때
		/// </summary>
		/// <param name="iniFile"></param>
		/// <param name="deviceName"></param>
		public void LoadDeviceSetting(string iniFile, string deviceName)
		{
			// These returns come before ClearAll, so the current values survive a call that loads
			// nothing.
			if (String.IsNullOrEmpty(iniFile)) return;
			if (String.IsNullOrEmpty(deviceName)) return;

			// Every field ClearAll resets is read again below. After this call, each of those
			// fields comes from the section or from the default passed to its Get call, not from
			// the ClearAll value.
			ClearAll();

			GalriTra.Common.Ini ini = new GalriTra.Common.Ini(iniFile);

			int version = ini.GetInt(deviceName, "Version", 1);

			// The device section carries its own GetAcqType, base facts and borders, which replace
			// whatever LoadCommonSetting read from Common.
			GetAcqType = ini.GetInt(deviceName, "GetAcqType", 0);
			BaseWidth = ini.GetInt(deviceName, "BaseWidth", 0);
			BaseHeight = ini.GetInt(deviceName, "BaseHeight", 0);
			BaseBpp = ini.GetInt(deviceName, "BaseBpp", 0);
			BaseDepth = ini.GetInt(deviceName, "BaseDepth", 0);
			BaseChannel = ini.GetInt(deviceName, "BaseChannel", 0);
			BorderLeft = ini.GetInt(deviceName, "BorderLeft", 0);
			BorderTop = ini.GetInt(deviceName, "BorderTop", 0);
			BorderRight = ini.GetInt(deviceName, "BorderRight", 0);
			BorderBottom = ini.GetInt(deviceName, "BorderBottom", 0);

			Brightness = ini.GetInt(deviceName, "Brightness", 0);
			Contrast = ini.GetInt(deviceName, "Contrast", 0);
			Gamma = ini.GetInt(deviceName, "Gamma", 0);
			// Booleans are read with GetBool and written back by SaveDeviceSetting through
			// WriteIntBool under the same key.
			Invert = ini.GetBool(deviceName, "Invert", false);

			EnableMedianBlur = ini.GetBool(deviceName, "MedianEnable", false);
			// Missing keys take the defaults given here, which callers must map onto the track bar ranges.
			// Load defaults differ from ClearAll: a missing size key gives 3 here, while ClearAll
			// sets 0. A section written without these keys therefore loads sizes of 3, not the
			// cleared values.
			MedianBlurSize = ini.GetInt(deviceName, "MedianSize", 3);

			// Like the median size, the Gaussian size falls back to 3 on a missing key, while
			// ClearAll sets 0.
			EnableGaussianBlur = ini.GetBool(deviceName, "GaussEnable", false);
			GaussianBlurSize = ini.GetInt(deviceName, "GaussSize", 3);

			EnableExtBlur = ini.GetBool(deviceName, "ExtBlurEnable", false);
			ExtBlurSize = ini.GetInt(deviceName, "ExtBlurSize", 3);
			ExtBlurSigma = ini.GetInt(deviceName, "ExtBlurSigma", 75);

			EnableHiContrast = ini.GetBool(deviceName, "HiContrastEnable", false);
			HiContrastSize = ini.GetInt(deviceName, "HiContrastSize", 3);
			HiContrastLevel = ini.GetInt(deviceName, "HiContrastLevel", 1);

			EnableHiLighting = ini.GetBool(deviceName, "HiLightingEnable", false);
			HiLightingSize = ini.GetInt(deviceName, "HiLightingSize", 3);

			EnableSharpen = ini.GetBool(deviceName, "SharpenHighEnable", false);
			// Both sharpen floats default to 1.0 on load, although ClearAll sets them to 0.0.
			SharpenEdge = ini.GetFloat(deviceName, "SharpenHighEdge", 1.0f);
			SharpenLevel = ini.GetFloat(deviceName, "SharpenHighLevel", 1.0f);

			EnableSharpenEdge = ini.GetBool(deviceName, "SharpenEdgeEnable", false);
			SharpenEdgeSize = ini.GetInt(deviceName, "SharpenEdgeSize", 3);

			EnableSharpenFilter = ini.GetBool(deviceName, "SharpenFilterEnable", false);
			SharpenFilterStrength = ini.GetInt(deviceName, "SharpenFilterStrength", 1);

			// The denoising fields use key names that differ from the field names. Template size
			// goes to DenoisingParam1 and search size to DenoisingParam2, so renaming a field must
			// leave these strings alone.
			EnableFastNlMeans = ini.GetBool(deviceName, "DenoisingEnable", false);
			FastNlMeansStrength = ini.GetInt(deviceName, "DenoisingStrength", 3);
			FastNlMeansTemplateSize = ini.GetInt(deviceName, "DenoisingParam1", 3);
			FastNlMeansSearchSize = ini.GetInt(deviceName, "DenoisingParam2", 3);

			EnableContrastEnhance = ini.GetBool(deviceName, "ContEnhanceEnable", false);
			// A missing size gives 2, the low end of the power-of-two range, and a missing level
			// gives 0.1.
			ContrastEnhanceSize = ini.GetInt(deviceName, "ContEnhanceSize", 2);
			ContrastEnhanceLevel = ini.GetFloat(deviceName, "ContEnhanceLevel", 0.1f);

			EnableScale = ini.GetBool(deviceName, "ScaleEnable", false);
			ScaleSize = ini.GetInt(deviceName, "ScaleSize", 1);

			EnableSampling = ini.GetBool(deviceName, "SamplingEnable", false);
			SamplingSize = ini.GetInt(deviceName, "SamplingSize", 1);

			// Newer sections carry ReliefHorzEnable, and only when that key is absent are the
			// older ReliefEnable and ReliefLevel keys read. A section holding just ReliefEnable
			// and ReliefLevel 4 therefore loads horizontal relief with level 4 and its enable flag
			// from ReliefEnable.
			if (ini.IsKeyExist(deviceName, "ReliefHorzEnable"))
			{
				EnableReliefHorz = ini.GetBool(deviceName, "ReliefHorzEnable", false);
				ReliefHorzLevel = ini.GetInt(deviceName, "ReliefHorzLevel", 1);
			}
			else
			{
				EnableReliefHorz = ini.GetBool(deviceName, "ReliefEnable", false);
				ReliefHorzLevel = ini.GetInt(deviceName, "ReliefLevel", 1);
			}

			// Vertical relief has no older key pair and defaults to off at level 1.
			EnableReliefVert = ini.GetBool(deviceName, "ReliefVertEnable", false);
			ReliefVertLevel = ini.GetInt(deviceName, "ReliefVertLevel", 1);

			EnablePreGamma = ini.GetBool(deviceName, "PreGammaEnable", false);
			PreGammaLevel = ini.GetInt(deviceName, "PreGammaLevel", 100); /// 1.0:100

			EnableT1 = ini.GetBool(deviceName, "T1Enable", false);
			// T1Size defaults to 0, while T1Level defaults to 10, matching ClearAll.
			T1Size = ini.GetInt(deviceName, "T1Size", 0);
			T1Level = ini.GetInt(deviceName, "T1Level", 10);

			EnableDecl = ini.GetBool(deviceName, "DeclEnable", false);
			// Decl defaults are size 1 and weight 0.1, whereas ClearAll sets both to zero.
			DeclSize = ini.GetInt(deviceName, "DeclSize", 1);
			DeclWeight = ini.GetFloat(deviceName, "DeclWeight", 0.1f);

			PreInvert = ini.GetBool(deviceName, "PreInvert", false);
			InvertZero = ini.GetBool(deviceName, "InvertZero", false);
		}

		/// <summary>
		/// 각 디바이스 별 셋팅을 저장을 할 때
		/// </summary>
		/// <param name="iniFile"></param>
		/// <param name="deviceName"></param>
		/// <param name="versionNumber"></param>
		public void SaveDeviceSetting(string iniFile, string deviceName, int versionNumber = 2)
		{
			// A null or empty path or name writes nothing.
			if (String.IsNullOrEmpty(iniFile)) return;
			if (String.IsNullOrEmpty(deviceName)) return;

			GalriTra.Common.Ini ini = new GalriTra.Common.Ini(iniFile);

			// Version and DeviceType both receive versionNumber, which is 2 unless the caller
			// passes another value. LoadDeviceSetting reads Version with a default of 1 when the
			// key is missing.
			ini.WriteInt(deviceName, "Version", versionNumber);
			// Also written as DeviceType, 1 for the sensor and 2 for the others; the same method
			// writes both the real ini and the temporary one for processing.
			ini.WriteInt(deviceName, "DeviceType", versionNumber);


			// Each key LoadDeviceSetting reads is written here under the same name, so a later
			// load finds its own values rather than its defaults.
			ini.WriteInt(deviceName, "GetAcqType", GetAcqType);
			ini.WriteInt(deviceName, "BaseWidth", BaseWidth);
			ini.WriteInt(deviceName, "BaseHeight", BaseHeight);
			ini.WriteInt(deviceName, "BaseBpp", BaseBpp);
			ini.WriteInt(deviceName, "BaseDepth", BaseDepth);
			ini.WriteInt(deviceName, "BaseChannel", BaseChannel);
			ini.WriteInt(deviceName, "BorderLeft", BorderLeft);
			ini.WriteInt(deviceName, "BorderTop", BorderTop);
			ini.WriteInt(deviceName, "BorderRight", BorderRight);
			ini.WriteInt(deviceName, "BorderBottom", BorderBottom);
			ini.WriteInt(deviceName, "Brightness", Brightness);
			ini.WriteInt(deviceName, "Contrast", Contrast);
			ini.WriteInt(deviceName, "Gamma", Gamma);
			ini.WriteIntBool(deviceName, "Invert", Invert);
			ini.WriteIntBool(deviceName, "MedianEnable", EnableMedianBlur);
			ini.WriteInt(deviceName, "MedianSize", MedianBlurSize);
			ini.WriteIntBool(deviceName, "GaussEnable", EnableGaussianBlur);
			ini.WriteInt(deviceName, "GaussSize", GaussianBlurSize);
			ini.WriteIntBool(deviceName, "ExtBlurEnable", EnableExtBlur);
			ini.WriteInt(deviceName, "ExtBlurSize", ExtBlurSize);
			ini.WriteInt(deviceName, "ExtBlurSigma", ExtBlurSigma);
			ini.WriteIntBool(deviceName, "HiContrastEnable", EnableHiContrast);
			ini.WriteInt(deviceName, "HiContrastSize", HiContrastSize);
			ini.WriteInt(deviceName, "HiContrastLevel", HiContrastLevel);
			ini.WriteIntBool(deviceName, "HiLightingEnable", EnableHiLighting);
			ini.WriteInt(deviceName, "HiLightingSize", HiLightingSize);
			// HiLightingLevel is written as the constant 0, and LoadDeviceSetting reads no such
			// key.
			ini.WriteInt(deviceName, "HiLightingLevel", 0);
			ini.WriteIntBool(deviceName, "SharpenHighEnable", EnableSharpen);
			ini.WriteFloat(deviceName, "SharpenHighEdge", SharpenEdge);
			ini.WriteFloat(deviceName, "SharpenHighLevel", SharpenLevel);
			ini.WriteIntBool(deviceName, "SharpenEdgeEnable", EnableSharpenEdge);
			ini.WriteInt(deviceName, "SharpenEdgeSize", SharpenEdgeSize);
			ini.WriteIntBool(deviceName, "SharpenFilterEnable", EnableSharpenFilter);
			ini.WriteInt(deviceName, "SharpenFilterStrength", SharpenFilterStrength);
			ini.WriteIntBool(deviceName, "DenoisingEnable", EnableFastNlMeans);
			ini.WriteInt(deviceName, "DenoisingStrength", FastNlMeansStrength);
			ini.WriteInt(deviceName, "DenoisingParam1", FastNlMeansTemplateSize);
			ini.WriteInt(deviceName, "DenoisingParam2", FastNlMeansSearchSize);
			ini.WriteIntBool(deviceName, "ContEnhanceEnable", EnableContrastEnhance);
			ini.WriteInt(deviceName, "ContEnhanceSize", ContrastEnhanceSize);
			ini.WriteFloat(deviceName, "ContEnhanceLevel", ContrastEnhanceLevel);
			ini.WriteIntBool(deviceName, "ScaleEnable", EnableScale);
			ini.WriteInt(deviceName, "ScaleSize", ScaleSize);
			ini.WriteIntBool(deviceName, "SamplingEnable", EnableSampling);
			ini.WriteInt(deviceName, "SamplingSize", SamplingSize);

			/// 하위 호환성 유지
			ini.WriteIntBool(deviceName, "ReliefHorzEnable", EnableReliefHorz);
			ini.WriteInt(deviceName, "ReliefHorzLevel", ReliefHorzLevel);
			// Horizontal relief also goes to the older key pair with the same values, so a reader
			// that knows only ReliefEnable and ReliefLevel still sees it. LoadDeviceSetting picks
			// the new pair because ReliefHorzEnable now exists.
			ini.WriteIntBool(deviceName, "ReliefEnable", EnableReliefHorz);
			ini.WriteInt(deviceName, "ReliefLevel", ReliefHorzLevel);

			// Vertical relief is written only under its own keys, since no older pair exists for
			// it.
			ini.WriteIntBool(deviceName, "ReliefVertEnable", EnableReliefVert);
			ini.WriteInt(deviceName, "ReliefVertLevel", ReliefVertLevel);
			ini.WriteIntBool(deviceName, "PreGammaEnable", EnablePreGamma);
			ini.WriteInt(deviceName, "PreGammaLevel", PreGammaLevel);
			ini.WriteIntBool(deviceName, "T1Enable", EnableT1);
			ini.WriteInt(deviceName, "T1Size", T1Size);
			ini.WriteInt(deviceName, "T1Level", T1Level);
			ini.WriteIntBool(deviceName, "DeclEnable", EnableDecl);
			ini.WriteInt(deviceName, "DeclSize", DeclSize);
			// DeclWeight is the only float written in this block, through WriteFloat to match
			// GetFloat on load.
			ini.WriteFloat(deviceName, "DeclWeight", DeclWeight);
			ini.WriteIntBool(deviceName, "PreInvert", PreInvert);
			ini.WriteIntBool(deviceName, "InvertZero", InvertZero);
		}
	}
}
