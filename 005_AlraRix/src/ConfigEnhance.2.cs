using System.Windows.Forms;
using GalriTra;
using GalriTra.Common;

namespace AlraRix
{
    /// <summary>
    /// Holds all settings in memory: the "Common" section shared by all devices and one section per
    /// device preset, named by the device key.
    /// </summary>
    public class ConfigEnhance
    {
        #region Common Parameters.
        /// <summary>
        /// 1 when the last image came from Acquire, 0 when loaded from a file.
        /// </summary>
        private int _getAcqType = 0;
        public int GetAcqType
        {
            set { _getAcqType = value; }
            get { return _getAcqType; }
        }
        /// <summary>
        /// Crop borders in pixels; the crop controls step them by 2.
        /// </summary>
        private int _borderLeft = 0;
        public int BorderLeft
        {
            set { _borderLeft = value; }
            get { return _borderLeft; }
        }
        private int _borderTop = 0;
        public int BorderTop
        {
            set { _borderTop = value; }
            get { return _borderTop; }
        }
        private int _borderRight = 0;
        public int BorderRight
        {
            set { _borderRight = value; }
            get { return _borderRight; }
        }
        private int _borderBottom = 0;
        public int BorderBottom
        {
            set { _borderBottom = value; }
            get { return _borderBottom; }
        }
        /// <summary>
        /// Base facts of the last processed source image, recorded by ApplyImageProcessing and
        /// saved in "Common".
        /// </summary>
        private int _baseWidth = 0;
        public int BaseWidth
        {
            set { _baseWidth = value; }
            get { return _baseWidth; }
        }
        private int _baseHeight = 0;
        public int BaseHeight
        {
            set { _baseHeight = value; }
            get { return _baseHeight; }
        }
        private int _baseBpp = 0;
        public int BaseBpp
        {
            set { _baseBpp = value; }
            get { return _baseBpp; }
        }
        private int _baseDepth = 0;
        public int BaseDepth
        {
            set { _baseDepth = value; }
            get { return _baseDepth; }
        }
        private int _baseChannel = 0;
        public int BaseChannel
        {
            set { _baseChannel = value; }
            get { return _baseChannel; }
        }
        /// <summary>
        /// Paths of the external capture programs; these are only changed through the device setup
        /// dialog.
        /// </summary>
        private string _ctPanoPath = "";
        public string CtPanoPath
        {
            set { _ctPanoPath = value; }
            get { return _ctPanoPath; }
        }
        private string _smartPanoPath = "";
        public string SmartPanoPath
        {
            set { _smartPanoPath = value; }
            get { return _smartPanoPath; }
        }
        private string _smartCephPath = "";
        public string SmartCephPath
        {
            set { _smartCephPath = value; }
            get { return _smartCephPath; }
        }
        /// <summary>
        /// Level values in -255 to 255, matching the three level track bars; 0 means no change.
        /// </summary>
        private int _brightness = 0;
        public int Brightness
        {
            set { _brightness = value; }
            get { return _brightness; }
        }
        private int _contrast = 0;
        public int Contrast
        {
            set { _contrast = value; }
            get { return _contrast; }
        }
        private int _gamma = 0;
        public int Gamma
        {
            set { _gamma = value; }
            get { return _gamma; }
        }

        private bool _enableHiContrast = false;
        public bool EnableHiContrast
        {
            set { _enableHiContrast = value; }
            get { return _enableHiContrast; }
        }
        /// <summary>
        /// Odd kernel size, 1 + 2 * slider.
        /// </summary>
        private int _hiContrastSize = 0;
        public int HiContrastSize
        {
            set { _hiContrastSize = value; }
            get { return _hiContrastSize; }
        }
        private int _hiContrastLevel = 1;
        public int HiContrastLevel
        {
            set { _hiContrastLevel = value; }
            get { return _hiContrastLevel; }
        }

        private bool _enableHiLighting = false;
        public bool EnableHiLighting
        {
            set { _enableHiLighting = value; }
            get { return _enableHiLighting; }
        }
        private int _hiLightingSize = 0;
        public int HiLightingSize
        {
            set { _hiLightingSize = value; }
            get { return _hiLightingSize; }
        }

        private bool _enableContEnhance = false;
        public bool EnableContrastEnhance
        {
            set { _enableContEnhance = value; }
            get { return _enableContEnhance; }
        }
        /// <summary>
        /// Power of two from 2 to 64.
        /// </summary>
        private int _contEnhanceSize = 0;
        public int ContrastEnhanceSize
        {
            set { _contEnhanceSize = value; }
            get { return _contEnhanceSize; }
        }
        /// <summary>
        /// Stored in real units; the UI slider holds ten times this value.
        /// </summary>
        private float _contEnhanceLevel = 1.0f;
        public float ContrastEnhanceLevel
        {
            set { _contEnhanceLevel = value; }
            get { return _contEnhanceLevel; }
        }

        private bool _enableSharpen = false;
        public bool EnableSharpen
        {
            set { _enableSharpen = value; }
            get { return _enableSharpen; }
        }
        private float _sharpenEdge = 1.0f;
        public float SharpenEdge
        {
            set { _sharpenEdge = value; }
            get { return _sharpenEdge; }
        }
        private float _sharpenLevel = 1.0f;
        public float SharpenLevel
        {
            set { _sharpenLevel = value; }
            get { return _sharpenLevel; }
        }

        private bool _enableSharpenEdge = false;
        public bool EnableSharpenEdge
        {
            set { _enableSharpenEdge = value; }
            get { return _enableSharpenEdge; }
        }
        private int _sharpenEdgeSize = 0;
        public int SharpenEdgeSize
        {
            set { _sharpenEdgeSize = value; }
            get { return _sharpenEdgeSize; }
        }

        private bool _enableExtBlur = false;
        public bool EnableExtBlur
        {
            set { _enableExtBlur = value; }
            get { return _enableExtBlur; }
        }
        private int _extBlurSize = 0;
        public int ExtBlurSize
        {
            set { _extBlurSize = value; }
            get { return _extBlurSize; }
        }

        private bool _enableGaussianBlur = false;
        public bool EnableGaussianBlur
        {
            set { _enableGaussianBlur = value; }
            get { return _enableGaussianBlur; }
        }
        private int _gaussianBlurSize = 0;
        public int GaussianBlurSize
        {
            set { _gaussianBlurSize = value; }
            get { return _gaussianBlurSize; }
        }

        private bool _enableMedianBlur = false;
        public bool EnableMedianBlur
        {
            set { _enableMedianBlur = value; }
            get { return _enableMedianBlur; }
        }
        private int _medianBlurSize = 0;
        public int MedianBlurSize
        {
            set { _medianBlurSize = value; }
            get { return _medianBlurSize; }
        }

        private bool _enableFastNlMeans = false;
        public bool EnableFastNlMeans
        {
            set { _enableFastNlMeans = value; }
            get { return _enableFastNlMeans; }
        }
        /// <summary>
        /// Default 3 equals the strength slider's minimum.
        /// </summary>
        private int _fastNlMeansStrength = 3;
        public int FastNlMeansStrength
        {
            set { _fastNlMeansStrength = value; }
            get { return _fastNlMeansStrength; }
        }
        /// <summary>
        /// Odd template and search window sizes, 1 + 2 * slider.
        /// </summary>
        private int _fastNlMeansTemplateSize = 0;
        public int FastNlMeansTemplateSize
        {
            set { _fastNlMeansTemplateSize = value; }
            get { return _fastNlMeansTemplateSize; }
        }
        private int _fastNlMeansSearchSize = 0;
        public int FastNlMeansSearchSize
        {
            set { _fastNlMeansSearchSize = value; }
            get { return _fastNlMeansSearchSize; }
        }

        private bool _enableSharpenFilter = false;
        public bool EnableSharpenFilter
        {
            set { _enableSharpenFilter = value; }
            get { return _enableSharpenFilter; }
        }
        private int _sharpenFilterStrength = 1;
        public int SharpenFilterStrength
        {
            set { _sharpenFilterStrength = value; }
            get { return _sharpenFilterStrength; }
        }

        private bool _enableScale = false;
        public bool EnableScale
        {
            set { _enableScale = value; }
            get { return _enableScale; }
        }
        private int _scaleSize = 0;
        public int ScaleSize
        {
            set { _scaleSize = value; }
            get { return _scaleSize; }
        }

        private bool _enableSampling = false;
        public bool EnableSampling
        {
            set { _enableSampling = value; }
            get { return _enableSampling; }
        }
        private int _samplingSize = 0;
        public int SamplingSize
        {
            set { _samplingSize = value; }
            get { return _samplingSize; }
        }

        private bool _enableReliefHorz = false;
        public bool EnableReliefHorz
        {
            set { _enableReliefHorz = value; }
            get { return _enableReliefHorz; }
        }
        private int _reliefHorzLevel = 1;
        public int ReliefHorzLevel
        {
            set { _reliefHorzLevel = value; }
            get { return _reliefHorzLevel; }
        }

        private bool _enablePreGamma = false;
        public bool EnablePreGamma
        {
            set { _enablePreGamma = value; }
            get { return _enablePreGamma; }
        }
        /// <summary>
        /// 100 is the neutral pre-gamma default, the same value ClearParameters sets.
        /// </summary>
        private int _preGammaLevel = 100;
        public int PreGammaLevel
        {
            set { _preGammaLevel = value; }
            get { return _preGammaLevel; }
        }

        private bool _enableT1 = false;
        public bool EnableT1
        {
            set { _enableT1 = value; }
            get { return _enableT1; }
        }
        private int _t1Size = 0;
        public int T1Size
        {
            set { _t1Size = value; }
            get { return _t1Size; }
        }
        private int _t1Level = 10;
        public int T1Level
        {
            set { _t1Level = value; }
            get { return _t1Level; }
        }
        #endregion

        #region Common Functions.
        /// <summary>
        /// Reads only the "Common" section; missing keys become 0. A null or empty file name leaves
        /// all values unchanged.
        /// </summary>
        public void LoadCommonSetting(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == true) return;

            Ini config = new Ini(fileName);
            string section = "Common";

            _getAcqType     = config.GetInt(section, "GetAcqType", 0);
            _borderLeft     = config.GetInt(section, "BorderLeft", 0);
            _borderTop      = config.GetInt(section, "BorderTop", 0);
            _borderRight    = config.GetInt(section, "BorderRight", 0);
            _borderBottom   = config.GetInt(section, "BorderBottom", 0);
            _baseWidth      = config.GetInt(section, "BaseWidth", 0);
            _baseHeight     = config.GetInt(section, "BaseHeight", 0);
            _baseBpp        = config.GetInt(section, "BaseBpp", 0);
            _baseDepth      = config.GetInt(section, "BaseDepth", 0);
            _baseChannel    = config.GetInt(section, "BaseChannel", 0);
        }
        /// <summary>
        /// Writes the "Common" section only; device sections in the same file are left as they are.
        /// </summary>
        public void SaveCommonSetting(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) == true) return;

            Ini config = new Ini(fileName);
            string section = "Common";

            config.SetInt(section, "GetAcqType", _getAcqType);
            config.SetInt(section, "BorderLeft", _borderLeft);
            config.SetInt(section, "BorderTop", _borderTop);
            config.SetInt(section, "BorderRight", _borderRight);
            config.SetInt(section, "BorderBottom", _borderBottom);
            config.SetInt(section, "BaseWidth", _baseWidth);
            config.SetInt(section, "BaseHeight", _baseHeight);
            config.SetInt(section, "BaseBpp", _baseBpp);            
            config.SetInt(section, "BaseDepth", _baseDepth);
            config.SetInt(section, "BaseChannel", _baseChannel);
        }
        /// <summary>
        /// Reads one device section; keys that are missing take the defaults given here, which
        /// callers must be able to map onto the track bar ranges.
        /// </summary>
        public void LoadDeviceSetting(string fileName, string sectionName)
        {
            Ini config = new Ini(fileName);

            _brightness   = config.GetInt(sectionName, "Brightness", 0);
            _contrast     = config.GetInt(sectionName, "Contrast", 0);
            _gamma        = config.GetInt(sectionName, "Gamma", 0);

            _enableHiContrast   = config.GetBool(sectionName, "EnableHiContrast", false);
            _hiContrastSize     = config.GetInt(sectionName, "HiContrastSize", 0);
            _hiContrastLevel    = config.GetInt(sectionName, "HiContrastLevel", 1);

            _enableHiLighting   = config.GetBool(sectionName, "EnableHiLighting", false);
            _hiLightingSize     = config.GetInt(sectionName, "HiLightingSize", 0);

            _enableContEnhance  = config.GetBool(sectionName, "EnableContEnhance", false);
            _contEnhanceSize    = config.GetInt(sectionName, "ContEnhanceSize", 0);
            _contEnhanceLevel   = config.GetFloat(sectionName, "ContEnhanceLevel", 1);

            _enableSharpen      = config.GetBool(sectionName, "EnableSharpen", false);
            _sharpenEdge       = config.GetFloat(sectionName, "SharpenEdge", 0.0f);
            _sharpenLevel      = config.GetFloat(sectionName, "SharpenLevel", 0.0f);

            _enableSharpenEdge  = config.GetBool(sectionName, "EnableSharpenEdge", false);
            _sharpenEdgeSize    = config.GetInt(sectionName, "SharpenEdgeSize", 0);

            _enableExtBlur      = config.GetBool(sectionName, "EnableExtBlur", false);
            _extBlurSize        = config.GetInt(sectionName, "ExtBlurSize", 0);

            _enableGaussianBlur = config.GetBool(sectionName, "EnableGaussianBlur", false);
            _gaussianBlurSize   = config.GetInt(sectionName, "GaussianBlurSize", 0);

            _enableMedianBlur   = config.GetBool(sectionName, "EnableMedianBlur", false);
            _medianBlurSize     = config.GetInt(sectionName, "MedianBlurSize", 0);

            _enableFastNlMeans          = config.GetBool(sectionName, "EnableFastNlMeans", false);
            _fastNlMeansStrength        = config.GetInt(sectionName, "FastNlMeansStrength", 3);
            _fastNlMeansTemplateSize    = config.GetInt(sectionName, "FastNlMeansTemplateSize", 0);
            _fastNlMeansSearchSize      = config.GetInt(sectionName, "FastNlMeansSearchSize", 0);

            _enableSharpenFilter        = config.GetBool(sectionName, "EnableSharpenFilter", false);
            _sharpenFilterStrength      = config.GetInt(sectionName, "SharpenFilterStrength", 1);
            
            _enableScale        = config.GetBool(sectionName, "EnableScale", false);
            _scaleSize          = config.GetInt(sectionName, "ScaleSize", 0);

            _enableSampling     = config.GetBool(sectionName, "EnableSampling", false);
            _samplingSize       = config.GetInt(sectionName, "SamplingSize", 0);

            _enableReliefHorz   = config.GetBool(sectionName, "EnableReliefHorz", false);
            _reliefHorzLevel    = config.GetInt(sectionName, "ReliefHorzLevel", 1);

            _enablePreGamma     = config.GetBool(sectionName, "EnablePreGamma", false);
            _preGammaLevel      = config.GetInt(sectionName, "PreGammaLevel", 100);

            _enableT1  = config.GetBool(sectionName, "EnableT1", false);
            _t1Size    = config.GetInt(sectionName, "T1Size", 0);
            _t1Level   = config.GetInt(sectionName, "T1Level", 10);
        }
        /// <summary>
        /// Writes every preset key to one section plus DeviceType, 1 for the sensor and 2 for the
        /// others; the same method writes both the real ini and the temporary one for processing.
        /// </summary>
        public void SaveDeviceSetting(string fileName, string sectionName, int deviceType)
        {
            Ini config = new Ini(fileName);
            
            config.SetInt(sectionName, "DeviceType", deviceType);
            config.SetInt(sectionName, "Brightness", _brightness);
            config.SetInt(sectionName, "Contrast", _contrast);
            config.SetInt(sectionName, "Gamma", _gamma);

            config.SetBool(sectionName, "EnableHiContrast", _enableHiContrast);
            config.SetInt(sectionName, "HiContrastSize", _hiContrastSize);
            config.SetInt(sectionName, "HiContrastLevel", _hiContrastLevel);

            config.SetBool(sectionName, "EnableHiLighting", _enableHiLighting);
            config.SetInt(sectionName, "HiLightingSize", _hiLightingSize);

            config.SetBool(sectionName, "EnableContEnhance", _enableContEnhance);
            config.SetInt(sectionName, "ContEnhanceSize", _contEnhanceSize);
            config.SetFloat(sectionName, "ContEnhanceLevel", _contEnhanceLevel);
            
            config.SetBool(sectionName, "EnableSharpen", _enableSharpen);
            config.SetFloat(sectionName, "SharpenEdge", _sharpenEdge);
            config.SetFloat(sectionName, "SharpenLevel", _sharpenLevel);

            config.SetBool(sectionName, "EnableSharpenEdge", _enableSharpenEdge);
            config.SetInt(sectionName, "SharpenEdgeSize", _sharpenEdgeSize);

            config.SetBool(sectionName, "EnableExtBlur", _enableExtBlur);
            config.SetInt(sectionName, "ExtBlurSize", _extBlurSize);

            config.SetBool(sectionName, "EnableGaussianBlur", _enableGaussianBlur);
            config.SetInt(sectionName, "GaussianBlurSize", _gaussianBlurSize);

            config.SetBool(sectionName, "EnableMedianBlur", _enableMedianBlur);
            config.SetInt(sectionName, "MedianBlurSize", _medianBlurSize);

            config.SetBool(sectionName, "EnableFastNlMeans", _enableFastNlMeans);
            config.SetInt(sectionName, "FastNlMeansStrength", _fastNlMeansStrength);
            config.SetInt(sectionName, "FastNlMeansTemplateSize", _fastNlMeansTemplateSize);
            config.SetInt(sectionName, "FastNlMeansSearchSize", _fastNlMeansSearchSize);

            config.SetBool(sectionName, "EnableSharpenFilter", _enableSharpenFilter);
            config.SetInt(sectionName, "SharpenFilterStrength", _sharpenFilterStrength);

            config.SetBool(sectionName, "EnableScale", _enableScale);
            config.SetInt(sectionName, "ScaleSize", _scaleSize);

            config.SetBool(sectionName, "EnableSampling", _enableSampling);
            config.SetInt(sectionName, "SamplingSize", _samplingSize);

            config.SetBool(sectionName, "EnableReliefHorz", _enableReliefHorz);
            config.SetInt(sectionName, "ReliefHorzLevel", _reliefHorzLevel);
                        
            config.SetBool(sectionName, "EnablePreGamma", _enablePreGamma);
            config.SetInt(sectionName, "PreGammaLevel", _preGammaLevel);

            config.SetBool(sectionName, "EnableT1", _enableT1);
            config.SetInt(sectionName, "T1Size", _t1Size);
            config.SetInt(sectionName, "T1Level", _t1Level);
        }
        #endregion
    }
}
