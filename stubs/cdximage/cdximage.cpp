// Stand-in for the native image library behind GalriTra.CdxImage (006): the cdx_* functions that
// the programs reach (AlraRix, LanveZa's sensors, CtrlThumb), written on OpenCV. Each image holds
// its pixels (8-bit grey, 16-bit grey or 24-bit BGR), its DPI and an IPL working buffer. Display
// handles are libgdiplus bitmaps, the HBITMAP that mono's Image.FromHbitmap takes.
#include <opencv2/core.hpp>
#include <opencv2/imgcodecs.hpp>
#include <opencv2/imgproc.hpp>
#include <opencv2/photo.hpp>
#include <dlfcn.h>
#include <algorithm>
#include <cctype>
#include <cmath>
#include <cstdio>
#include <cstring>
#include <fstream>
#include <map>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

struct CCdxImage
{
    cv::Mat img;   // the image (CxImage side)
    cv::Mat ipl;   // the IPL working buffer
    int xdpi = 96, ydpi = 96;
};

// format ids of CdxImageFormat
enum { FMT_UNKNOWN = 0, FMT_BMP = 1, FMT_JPG = 3, FMT_PNG = 4, FMT_TIF = 6 };

static double MaxOf(const cv::Mat &m) { return m.depth() == CV_16U ? 65535.0 : 255.0; }

// the code passes Windows paths; try them as given, then with '/'
static std::string FixPath(const char *path)
{
    std::string p = path ? path : "";
    std::replace(p.begin(), p.end(), '\\', '/');
    return p;
}

static bool ReadFile(const char *path, std::vector<uchar> &data)
{
    std::ifstream f(path, std::ios::binary);
    if (!f) f.open(FixPath(path), std::ios::binary);
    if (!f) return false;
    data.assign(std::istreambuf_iterator<char>(f), std::istreambuf_iterator<char>());
    return !data.empty();
}

static unsigned Get16(const uchar *p, bool le) { return le ? p[0] | p[1] << 8 : p[0] << 8 | p[1]; }
static unsigned Get32(const uchar *p, bool le) { return le ? Get16(p, le) | Get16(p + 2, le) << 16 : Get16(p, le) << 16 | Get16(p + 2, le); }

// resolution stored in the file header (TIFF, JPEG/JFIF, BMP); 0 when none
static void ReadDpi(const std::vector<uchar> &d, int &xdpi, int &ydpi)
{
    size_t n = d.size();
    if (n > 8 && (d[0] == 'I' || d[0] == 'M') && d[0] == d[1])
    {
        bool le = d[0] == 'I';
        size_t ifd = Get32(&d[4], le);
        if (ifd + 2 > n) return;
        unsigned count = Get16(&d[ifd], le), unit = 2;
        double res[2] = { 0, 0 };
        for (unsigned i = 0; i < count && ifd + 2 + i * 12 + 12 <= n; i++)
        {
            const uchar *e = &d[ifd + 2 + i * 12];
            unsigned tag = Get16(e, le), off = Get32(e + 8, le);
            if ((tag == 282 || tag == 283) && off + 8 <= n && Get32(&d[off + 4], le) != 0)
                res[tag - 282] = (double)Get32(&d[off], le) / Get32(&d[off + 4], le);
            if (tag == 296) unit = Get16(e + 8, le);
        }
        double f = unit == 3 ? 2.54 : 1.0;
        xdpi = (int)(res[0] * f + 0.5);
        ydpi = (int)(res[1] * f + 0.5);
    }
    else if (n > 18 && d[0] == 0xFF && d[1] == 0xD8 && d[2] == 0xFF && d[3] == 0xE0 && memcmp(&d[6], "JFIF", 4) == 0 && d[13] != 0)
    {
        double f = d[13] == 2 ? 2.54 : 1.0;
        xdpi = (int)(Get16(&d[14], false) * f + 0.5);
        ydpi = (int)(Get16(&d[16], false) * f + 0.5);
    }
    else if (n > 46 && d[0] == 'B' && d[1] == 'M')
    {
        xdpi = (int)(Get32(&d[38], true) * 0.0254 + 0.5);
        ydpi = (int)(Get32(&d[42], true) * 0.0254 + 0.5);
    }
}

// pixels as the library keeps them: 8/16-bit grey or 8-bit BGR
static cv::Mat Normalize(const cv::Mat &m)
{
    cv::Mat r = m;
    if (r.channels() == 4) cv::cvtColor(r, r, cv::COLOR_BGRA2BGR);
    if (r.channels() == 3 && r.depth() != CV_8U) r.convertTo(r, CV_8U, 1.0 / 257);
    else if (r.depth() != CV_8U && r.depth() != CV_16U) r.convertTo(r, CV_16U);
    return r;
}

//
// object, load/save, basic image functions
//
EXPORT CCdxImage *cdx_new() { return new CCdxImage(); }

EXPORT void cdx_delete(CCdxImage *p) { delete p; }

EXPORT bool cdx_load(CCdxImage *p, const char *file, unsigned type, unsigned, unsigned, unsigned, unsigned, unsigned)
{
    if (!p || (type != FMT_UNKNOWN && type != FMT_BMP && type != FMT_JPG && type != FMT_PNG && type != FMT_TIF)) return false;
    std::vector<uchar> data;
    if (!ReadFile(file, data)) return false;
    cv::Mat m = cv::imdecode(data, cv::IMREAD_ANYDEPTH | cv::IMREAD_ANYCOLOR);
    if (m.empty()) return false;
    p->img = Normalize(m);
    p->xdpi = p->ydpi = 96;
    int x = 0, y = 0;
    ReadDpi(data, x, y);
    if (x > 0 && y > 0) { p->xdpi = x; p->ydpi = y; }
    return true;
}

EXPORT bool cdx_save(CCdxImage *p, const char *file, unsigned type)
{
    if (!p || p->img.empty()) return false;
    const char *ext = type == FMT_BMP ? ".bmp" : type == FMT_JPG ? ".jpg" : type == FMT_PNG ? ".png" : type == FMT_TIF ? ".tif" : nullptr;
    if (!ext) return false;
    cv::Mat m = p->img;
    if ((type == FMT_JPG || type == FMT_BMP) && m.depth() == CV_16U) m.convertTo(m, CV_8U, 1.0 / 257);
    std::vector<int> params;
    if (type == FMT_TIF) params = { cv::IMWRITE_TIFF_RESUNIT, 2, cv::IMWRITE_TIFF_XDPI, p->xdpi, cv::IMWRITE_TIFF_YDPI, p->ydpi };
    if (type == FMT_JPG) params = { cv::IMWRITE_JPEG_QUALITY, 90 };
    std::vector<uchar> data;
    if (!cv::imencode(ext, m, data, params)) return false;
    FILE *f = fopen(file, "wb");
    if (!f) f = fopen(FixPath(file).c_str(), "wb");
    if (!f) return false;
    bool ok = fwrite(data.data(), 1, data.size(), f) == data.size();
    return fclose(f) == 0 && ok;
}

EXPORT void cdx_copy(CCdxImage *dst, CCdxImage *src, bool, bool, bool)
{
    if (!dst || !src || dst == src) return;
    dst->img = src->img.clone();
    dst->xdpi = src->xdpi;
    dst->ydpi = src->ydpi;
}

EXPORT bool cdx_destroy(CCdxImage *p)
{
    if (!p) return false;
    p->img.release();
    return true;
}

EXPORT bool cdx_isValid(CCdxImage *p) { return p && !p->img.empty(); }
EXPORT unsigned cdx_getWidth(CCdxImage *p) { return p ? p->img.cols : 0; }
EXPORT unsigned cdx_getHeight(CCdxImage *p) { return p ? p->img.rows : 0; }
EXPORT int cdx_getBpp(CCdxImage *p) { return p && !p->img.empty() ? (int)(p->img.elemSize() * 8) : 0; }
EXPORT int cdx_getXDpi(CCdxImage *p) { return p ? p->xdpi : 0; }
EXPORT int cdx_getYDpi(CCdxImage *p) { return p ? p->ydpi : 0; }
EXPORT void cdx_setXDpi(CCdxImage *p, int dpi) { if (p) p->xdpi = dpi; }
EXPORT void cdx_setYDpi(CCdxImage *p, int dpi) { if (p) p->ydpi = dpi; }

// grey palette: the image becomes 8-bit grey
EXPORT void cdx_setGrayPalette(CCdxImage *p)
{
    if (p && p->img.channels() == 3) cv::cvtColor(p->img, p->img, cv::COLOR_BGR2GRAY);
}

//
// display bitmaps: libgdiplus (the library mono's System.Drawing runs on)
//
typedef int (*GdipCreateBitmapFromScan0_t)(int, int, int, int, void *, void **);
typedef int (*GdipBitmapLockBits_t)(void *, const int *, unsigned, int, void *);
typedef int (*GdipBitmapUnlockBits_t)(void *, void *);
typedef int (*GdipGetImageSize_t)(void *, unsigned *);
typedef int (*GdipDisposeImage_t)(void *);
typedef int (*GdiplusStartup_t)(unsigned long *, const void *, void *);

static void *Gdip(const char *name)
{
    static void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_GLOBAL);
    return lib ? dlsym(lib, name) : nullptr;
}

static const int PixelFormat32bppARGB = 0x26200A;

// BitmapData of libgdiplus: width, height, stride, format, scan0, then private fields
struct GdipBitmapData { unsigned width, height; int stride, format; uchar *scan0; uchar rest[128]; };

EXPORT void *cdx_getDispHandle(CCdxImage *p, void *)
{
    auto create = (GdipCreateBitmapFromScan0_t)Gdip("GdipCreateBitmapFromScan0");
    auto lock = (GdipBitmapLockBits_t)Gdip("GdipBitmapLockBits");
    auto unlock = (GdipBitmapUnlockBits_t)Gdip("GdipBitmapUnlockBits");
    if (!p || p->img.empty() || !create || !lock || !unlock) return nullptr;
    cv::Mat bgra = p->img;
    if (bgra.depth() == CV_16U) bgra.convertTo(bgra, CV_8U, 1.0 / 257);
    cv::cvtColor(bgra, bgra, bgra.channels() == 1 ? cv::COLOR_GRAY2BGRA : cv::COLOR_BGR2BGRA);
    void *bmp = nullptr;
    int status = create(bgra.cols, bgra.rows, 0, PixelFormat32bppARGB, nullptr, &bmp);
    if (status == 18) // GdiplusNotInitialized
    {
        struct { unsigned version; void *callback; int noThread, noCodecs; } input = { 1, nullptr, 0, 0 };
        unsigned long token;
        auto startup = (GdiplusStartup_t)Gdip("GdiplusStartup");
        if (startup) startup(&token, &input, nullptr);
        status = create(bgra.cols, bgra.rows, 0, PixelFormat32bppARGB, nullptr, &bmp);
    }
    if (status != 0 || !bmp) return nullptr;
    int rect[4] = { 0, 0, bgra.cols, bgra.rows };
    GdipBitmapData data = {};
    if (lock(bmp, rect, 2 /* write */, PixelFormat32bppARGB, &data) == 0)
    {
        for (int y = 0; y < bgra.rows; y++) memcpy(data.scan0 + (size_t)y * data.stride, bgra.ptr(y), bgra.cols * 4);
        unlock(bmp, &data);
    }
    return bmp;
}

// releases a display bitmap (gdi32's DeleteObject on Windows)
EXPORT int DeleteObject(void *handle)
{
    auto dispose = (GdipDisposeImage_t)Gdip("GdipDisposeImage");
    return handle && dispose && dispose(handle) == 0;
}

// image from a bitmap handle (a libgdiplus bitmap); an all-grey picture becomes 8-bit grey
EXPORT bool cdx_createFromHbitmap(CCdxImage *p, void *hbmp, int, bool)
{
    auto lock = (GdipBitmapLockBits_t)Gdip("GdipBitmapLockBits");
    auto unlock = (GdipBitmapUnlockBits_t)Gdip("GdipBitmapUnlockBits");
    auto width = (GdipGetImageSize_t)Gdip("GdipGetImageWidth");
    auto height = (GdipGetImageSize_t)Gdip("GdipGetImageHeight");
    unsigned w = 0, h = 0;
    if (!p || !hbmp || !lock || !unlock || !width || !height || width(hbmp, &w) != 0 || height(hbmp, &h) != 0 || !w || !h) return false;
    int rect[4] = { 0, 0, (int)w, (int)h };
    GdipBitmapData data = {};
    if (lock(hbmp, rect, 1 /* read */, PixelFormat32bppARGB, &data) != 0) return false;
    cv::Mat bgra((int)h, (int)w, CV_8UC4, data.scan0, data.stride);
    cv::Mat bgr, ch[3];
    cv::cvtColor(bgra, bgr, cv::COLOR_BGRA2BGR);
    unlock(hbmp, &data);
    cv::split(bgr, ch);
    bool grey = cv::norm(ch[0], ch[1], cv::NORM_INF) == 0 && cv::norm(ch[0], ch[2], cv::NORM_INF) == 0;
    p->img = grey ? ch[0] : bgr;
    return true;
}

//
// IPL working buffer
//
EXPORT bool cdx_iplTransformFromCdxImage(CCdxImage *p, bool)
{
    if (!p || p->img.empty()) return false;
    p->ipl = p->img.clone();
    return true;
}

EXPORT bool cdx_iplTransformToCdxImage(CCdxImage *p, bool)
{
    if (!p || p->ipl.empty()) return false;
    p->img = p->ipl.clone();
    return true;
}

// raw sensor frame (8 or 16-bit grey, 24-bit BGR), row after row without padding
EXPORT bool cdx_iplTransformFromRAWPtr(CCdxImage *p, const uchar *data, int length, int width, int height, int bpp, int xdpi, int ydpi)
{
    int type = bpp == 8 ? CV_8UC1 : bpp == 16 ? CV_16UC1 : bpp == 24 ? CV_8UC3 : -1;
    if (!p || !data || type < 0 || width <= 0 || height <= 0 || (long)width * height * (bpp / 8) > length) return false;
    p->ipl = cv::Mat(height, width, type, (void *)data).clone();
    p->xdpi = xdpi;
    p->ydpi = ydpi;
    return true;
}

EXPORT void cdx_iplDestroy(CCdxImage *p) { if (p) p->ipl.release(); }
EXPORT bool cdx_iplIsValid(CCdxImage *p) { return p && !p->ipl.empty(); }
EXPORT unsigned cdx_iplGetWidth(CCdxImage *p) { return p ? p->ipl.cols : 0; }
EXPORT unsigned cdx_iplGetHeight(CCdxImage *p) { return p ? p->ipl.rows : 0; }
EXPORT unsigned cdx_iplGetBpp(CCdxImage *p) { return p && !p->ipl.empty() ? (unsigned)(p->ipl.elemSize() * 8) : 0; }
EXPORT unsigned cdx_iplGetChannel(CCdxImage *p) { return p && !p->ipl.empty() ? p->ipl.channels() : 0; }
// IPL depth code: bits per channel (IPL_DEPTH_8U = 8, IPL_DEPTH_16U = 16)
EXPORT int cdx_iplGetDepth(CCdxImage *p) { return p && !p->ipl.empty() ? (int)(p->ipl.elemSize1() * 8) : 0; }

//
// processing on the IPL buffer (in place)
//
static bool Valid(CCdxImage *p) { return p && !p->ipl.empty(); }

// out = in * a + b, saturated to the buffer's depth
static void Linear(cv::Mat &m, double a, double b) { m.convertTo(m, m.type(), a, b); }

// out = max * (in / max) ^ e
static void Power(cv::Mat &m, double e)
{
    double mx = MaxOf(m);
    cv::Mat f;
    m.convertTo(f, CV_32F, 1.0 / mx);
    cv::pow(f, e, f);
    f.convertTo(m, m.type(), mx);
}

// brightness and contrast -255..255, 0 leaves the image
EXPORT bool cdx_iplAdjustBrightnessAndContrast(CCdxImage *p, int brightness, int contrast)
{
    if (!Valid(p)) return false;
    double mx = MaxOf(p->ipl), c = std::max(-255, std::min(254, contrast));
    double f = 259.0 * (c + 255.0) / (255.0 * (259.0 - c));
    Linear(p->ipl, f, (mx + 1) / 2 * (1 - f) + brightness * mx / 255.0);
    return true;
}

// gamma -255..255: positive brightens the mid tones, negative darkens them, 0 leaves the image
EXPORT bool cdx_iplAdjustGamma2Ext(CCdxImage *p, int val, int)
{
    if (!Valid(p)) return false;
    if (val != 0) Power(p->ipl, std::pow(2.0, -val / 100.0));
    return true;
}

EXPORT bool cdx_iplAdjustInvert(CCdxImage *p)
{
    if (!Valid(p)) return false;
    cv::bitwise_not(p->ipl, p->ipl);
    return true;
}

// inverts every pixel but the zero ones (the area outside the exposure)
EXPORT bool cdx_iplAdjustInvertGrayLevelExceptZero(CCdxImage *p)
{
    if (!Valid(p)) return false;
    cv::Mat zero, grey = p->ipl;
    if (grey.channels() == 3) cv::cvtColor(grey, grey, cv::COLOR_BGR2GRAY);
    cv::compare(grey, 0, zero, cv::CMP_EQ);
    cv::bitwise_not(p->ipl, p->ipl);
    p->ipl.setTo(0, zero);
    return true;
}

// stretch the pixel range: the image's darkest..brightest (fitStretch) or min..max of the input
// onto min..max
EXPORT bool cdx_iplAdjustStretch(CCdxImage *p, int min, int max, bool fitStretch)
{
    if (!Valid(p) || max <= min) return false;
    double lo = min, hi = max;
    if (fitStretch) cv::minMaxLoc(p->ipl.reshape(1), &lo, &hi);
    if (hi <= lo) return true;
    Linear(p->ipl, (max - min) / (hi - lo), min - lo * (max - min) / (hi - lo));
    return true;
}

EXPORT bool cdx_iplFilterMedian(CCdxImage *p, int size)
{
    if (!Valid(p) || size < 1) return false;
    size |= 1;
    if (p->ipl.depth() == CV_16U) size = std::min(size, 5);
    cv::medianBlur(p->ipl, p->ipl, size);
    return true;
}

EXPORT bool cdx_iplFilterFastNlMeansDenoising(CCdxImage *p, float h, float hColor, int templateSize, int searchSize)
{
    if (!Valid(p) || templateSize < 1 || searchSize < 1) return false;
    cv::Mat &m = p->ipl;
    if (m.channels() == 3) cv::fastNlMeansDenoisingColored(m, m, h, hColor, templateSize | 1, searchSize | 1);
    else if (m.depth() == CV_16U) cv::fastNlMeansDenoising(m, m, std::vector<float>{ h * 257 }, templateSize | 1, searchSize | 1, cv::NORM_L1);
    else cv::fastNlMeansDenoising(m, m, h, templateSize | 1, searchSize | 1);
    return true;
}

// out = in + amount / 10 * (in - gauss(sigma)) where the difference passes the threshold
EXPORT bool cdx_iplFilterUnsharpMask(CCdxImage *p, double sigma, double amount, double threshold)
{
    if (!Valid(p) || sigma <= 0) return false;
    cv::Mat f, blur, diff, mask;
    p->ipl.convertTo(f, CV_32F);
    cv::GaussianBlur(f, blur, cv::Size(), sigma);
    diff = f - blur;
    mask = cv::abs(diff) < threshold * MaxOf(p->ipl) / 255.0;
    diff.setTo(0, mask);
    f += diff * (amount / 10.0);
    f.convertTo(p->ipl, p->ipl.type());
    return true;
}

EXPORT bool cdx_iplFilterBilateral(CCdxImage *p, int diameter, double sigmaColor, double sigmaSpace)
{
    if (!Valid(p)) return false;
    cv::Mat src, dst;
    double scale = MaxOf(p->ipl) / 255.0;
    p->ipl.convertTo(src, CV_32F);
    cv::bilateralFilter(src, dst, diameter, sigmaColor * scale, sigmaSpace);
    dst.convertTo(p->ipl, p->ipl.type());
    return true;
}

// CLAHE over a cols x rows grid
EXPORT bool cdx_iplAdjustAdaptiveHistogram(CCdxImage *p, int cols, int rows, double clipLimit)
{
    if (!Valid(p) || cols < 1 || rows < 1) return false;
    auto clahe = cv::createCLAHE(clipLimit, cv::Size(cols, rows));
    if (p->ipl.channels() == 1)
    {
        clahe->apply(p->ipl, p->ipl);
        return true;
    }
    cv::Mat lab, ch[3];
    cv::cvtColor(p->ipl, lab, cv::COLOR_BGR2Lab);
    cv::split(lab, ch);
    clahe->apply(ch[0], ch[0]);
    cv::merge(ch, 3, lab);
    cv::cvtColor(lab, p->ipl, cv::COLOR_Lab2BGR);
    return true;
}

EXPORT bool cdx_iplConvertTo8bitGray(CCdxImage *p)
{
    if (!Valid(p)) return false;
    if (p->ipl.channels() == 3) cv::cvtColor(p->ipl, p->ipl, cv::COLOR_BGR2GRAY);
    if (p->ipl.depth() == CV_16U) p->ipl.convertTo(p->ipl, CV_8U, 1.0 / 257);
    return true;
}

// flip code: 1 about the vertical axis, 0 about the horizontal axis, -1 both
EXPORT bool cdx_iplGeometryMirror(CCdxImage *p, int flipAxis)
{
    if (!Valid(p)) return false;
    cv::flip(p->ipl, p->ipl, flipAxis);
    return true;
}

EXPORT bool cdx_iplGeometryRotate180(CCdxImage *p)
{
    if (!Valid(p)) return false;
    cv::rotate(p->ipl, p->ipl, cv::ROTATE_180);
    return true;
}

EXPORT bool cdx_iplGeometryRotateLeft(CCdxImage *p)
{
    if (!Valid(p)) return false;
    cv::rotate(p->ipl, p->ipl, cv::ROTATE_90_COUNTERCLOCKWISE);
    return true;
}

EXPORT bool cdx_iplGeometryRotateRight(CCdxImage *p)
{
    if (!Valid(p)) return false;
    cv::rotate(p->ipl, p->ipl, cv::ROTATE_90_CLOCKWISE);
    return true;
}

// guided filter of src by guide (both CV_32F, one channel)
static cv::Mat Guided(const cv::Mat &guide, const cv::Mat &src, int r, double eps)
{
    cv::Size k(2 * r + 1, 2 * r + 1);
    cv::Mat mI, mP, mIP, mII, a, b;
    cv::boxFilter(guide, mI, CV_32F, k);
    cv::boxFilter(src, mP, CV_32F, k);
    cv::boxFilter(guide.mul(src), mIP, CV_32F, k);
    cv::boxFilter(guide.mul(guide), mII, CV_32F, k);
    a = (mIP - mI.mul(mP)) / (mII - mI.mul(mI) + eps);
    b = mP - a.mul(mI);
    cv::boxFilter(a, a, CV_32F, k);
    cv::boxFilter(b, b, CV_32F, k);
    return a.mul(guide) + b;
}

// declouding (haze removal by the dark channel): the veil estimated over filterSize, removed with
// weight tweight, its map smoothed by a guided filter (eps) and kept at least dweight
EXPORT bool cdx_spcDeclouding(CCdxImage *p, int filterSize, float tweight, float eps, float dweight)
{
    if (!Valid(p) || filterSize < 1) return false;
    double mx = MaxOf(p->ipl), airLight;
    cv::Mat f, grey, dark, t;
    p->ipl.convertTo(f, CV_32F, 1.0 / mx);
    if (f.channels() == 3) cv::cvtColor(f, grey, cv::COLOR_BGR2GRAY);
    else grey = f;
    cv::erode(grey, dark, cv::getStructuringElement(cv::MORPH_RECT, cv::Size(filterSize, filterSize)));
    cv::minMaxLoc(dark, nullptr, &airLight);
    if (airLight <= 1e-3) return true;
    t = 1.0 - tweight * dark / airLight;
    t = cv::max(Guided(grey, t, filterSize, eps), dweight);
    cv::Mat chans[3];
    cv::split(f, chans);
    for (int c = 0; c < f.channels(); c++) chans[c] = (chans[c] - airLight) / t + airLight;
    cv::merge(chans, f.channels(), f);
    f.convertTo(p->ipl, p->ipl.type(), mx);
    return true;
}

//
// x-ray processing described by a section of ImageProc.ini (keys written by AlraRix's
// ConfigEnhance); a key that is off or absent leaves the image as it is
//
typedef std::map<std::string, std::string> IniSection;

static std::string Lower(std::string s)
{
    for (auto &c : s) c = (char)tolower((unsigned char)c);
    return s;
}

static std::string Trim(const std::string &s)
{
    size_t a = s.find_first_not_of(" \t\r\n\xEF\xBB\xBF"), b = s.find_last_not_of(" \t\r\n");
    return a == std::string::npos ? "" : s.substr(a, b - a + 1);
}

static bool ReadSection(const char *file, const char *section, IniSection &keys)
{
    std::ifstream f(file);
    if (!f) f.open(FixPath(file));
    if (!f || !section) return false;
    std::string line, want = Lower(section);
    bool in = false, found = false;
    while (std::getline(f, line))
    {
        line = Trim(line);
        if (line.empty() || line[0] == ';') continue;
        if (line[0] == '[')
        {
            in = Lower(Trim(line.substr(1, line.find(']') - 1))) == want;
            found |= in;
        }
        else if (in && line.find('=') != std::string::npos)
            keys[Lower(Trim(line.substr(0, line.find('='))))] = Trim(line.substr(line.find('=') + 1));
    }
    return found;
}

static double Num(const IniSection &k, const char *key, double def)
{
    auto it = k.find(Lower(key));
    return it == k.end() || it->second.empty() ? def : atof(it->second.c_str());
}

static bool On(const IniSection &k, const char *key)
{
    auto it = k.find(Lower(key));
    return it != k.end() && (Lower(it->second) == "true" || atoi(it->second.c_str()) != 0);
}

static bool XrayProcessing(CCdxImage *p, const char *iniFile, const char *section)
{
    IniSection k;
    if (!p || p->img.empty() || !ReadSection(iniFile, section, k)) return false;
    p->ipl = p->img.clone();
    cv::Mat &m = p->ipl;

    // border crop
    int l = (int)Num(k, "BorderLeft", 0), t = (int)Num(k, "BorderTop", 0);
    int r = (int)Num(k, "BorderRight", 0), b = (int)Num(k, "BorderBottom", 0);
    if ((l > 0 || t > 0 || r > 0 || b > 0) && l >= 0 && t >= 0 && r >= 0 && b >= 0 && l + r < m.cols && t + b < m.rows)
        m = m(cv::Rect(l, t, m.cols - l - r, m.rows - t - b)).clone();
    if (On(k, "PreInvert")) cdx_iplAdjustInvert(p);
    // gamma level in percent, 100 = 1.0
    if (On(k, "PreGammaEnable") && Num(k, "PreGammaLevel", 100) > 0) Power(m, 100.0 / Num(k, "PreGammaLevel", 100));
    if (On(k, "MedianEnable")) cdx_iplFilterMedian(p, (int)Num(k, "MedianSize", 3));
    if (On(k, "DenoisingEnable"))
        cdx_iplFilterFastNlMeansDenoising(p, (float)Num(k, "DenoisingStrength", 3), (float)Num(k, "DenoisingStrength", 3),
                                          (int)Num(k, "DenoisingParam1", 3), (int)Num(k, "DenoisingParam2", 3));
    if (On(k, "GaussEnable"))
    {
        int size = (int)Num(k, "GaussSize", 3) | 1;
        cv::GaussianBlur(m, m, cv::Size(size, size), 0);
    }
    // scale: down the Gaussian pyramid ScaleSize levels and back up, which keeps that scale's detail
    if (On(k, "ScaleEnable"))
    {
        std::vector<cv::Size> sizes;
        for (int i = 0; i < (int)Num(k, "ScaleSize", 1) && m.cols > 1 && m.rows > 1; i++)
        {
            sizes.push_back(m.size());
            cv::pyrDown(m, m);
        }
        for (; !sizes.empty(); sizes.pop_back()) cv::pyrUp(m, m, sizes.back());
    }
    // sampling: one pixel in every SamplingSize + 1 kept each way, the ones between filled in linearly
    if (On(k, "SamplingEnable"))
    {
        double f = 1.0 / (Num(k, "SamplingSize", 1) + 1);
        cv::Mat s;
        cv::resize(m, s, cv::Size(std::max(1, (int)(m.cols * f)), std::max(1, (int)(m.rows * f))), 0, 0, cv::INTER_NEAREST);
        cv::resize(s, m, m.size(), 0, 0, cv::INTER_LINEAR);
    }
    if (On(k, "ExtBlurEnable")) cdx_iplFilterBilateral(p, (int)Num(k, "ExtBlurSize", 3), Num(k, "ExtBlurSigma", 75), Num(k, "ExtBlurSigma", 75));
    if (On(k, "DeclEnable")) cdx_spcDeclouding(p, (int)Num(k, "DeclSize", 15), 0.7f, 0.1f, (float)Num(k, "DeclWeight", 0.1));
    // T1, a soft threshold: 1 / (1 + e^(-T1Level * (x - c))) on grey 0..1, c mid-grey moved by T1Size / 510
    if (On(k, "T1Enable"))
    {
        double mx = MaxOf(m), level = Num(k, "T1Level", 10), c = 0.5 + Num(k, "T1Size", 0) / 510.0;
        cv::Mat f;
        m.convertTo(f, CV_32F, -level / mx, level * c);
        cv::exp(f, f);
        f = mx / (1 + f);
        f.convertTo(m, m.type());
    }
    // high contrast: local detail against a size x size mean, raised by level / 2
    if (On(k, "HiContrastEnable"))
    {
        int size = std::max(3, (int)Num(k, "HiContrastSize", 3) | 1);
        cv::Mat f, mean;
        m.convertTo(f, CV_32F);
        cv::blur(f, mean, cv::Size(size, size));
        f += (f - mean) * (Num(k, "HiContrastLevel", 1) / 2.0);
        f.convertTo(m, m.type());
    }
    // high lighting: the lighting evened, the image minus its HiLightingSize Gaussian background plus its mean
    if (On(k, "HiLightingEnable"))
    {
        int size = std::max(3, (int)Num(k, "HiLightingSize", 3) | 1);
        cv::Mat f, back;
        m.convertTo(f, CV_32F);
        cv::GaussianBlur(f, back, cv::Size(size, size), 0);
        f += cv::mean(back) - back;
        f.convertTo(m, m.type());
    }
    // contrast enhance: CLAHE, grid ContEnhanceSize, clip limit ContEnhanceLevel
    if (On(k, "ContEnhanceEnable"))
    {
        int grid = std::max(1, (int)Num(k, "ContEnhanceSize", 8));
        cdx_iplAdjustAdaptiveHistogram(p, grid, grid, std::max(0.1, Num(k, "ContEnhanceLevel", 2)));
    }
    if (On(k, "SharpenHighEnable")) cdx_iplFilterUnsharpMask(p, Num(k, "SharpenHighEdge", 1), Num(k, "SharpenHighLevel", 1) * 10, 0);
    // edge: the image minus its Laplacian of aperture SharpenEdgeSize (odd, up to 31), scaled as the 3 x 3 one
    if (On(k, "SharpenEdgeEnable"))
    {
        int size = std::min(31, (int)Num(k, "SharpenEdgeSize", 3) | 1);
        cv::Mat f, lap;
        m.convertTo(f, CV_32F);
        cv::Laplacian(f, lap, CV_32F, size, size > 1 ? std::pow(0.5, 2 * size - 4) : 1);
        f -= lap;
        f.convertTo(m, m.type());
    }
    // filter: a 3 x 3 sharpening kernel, centre 1 + 4 * SharpenFilterStrength, its four neighbours -strength
    if (On(k, "SharpenFilterEnable"))
    {
        float s = (float)Num(k, "SharpenFilterStrength", 1);
        cv::Mat kernel = (cv::Mat_<float>(3, 3) << 0, -s, 0, -s, 1 + 4 * s, -s, 0, -s, 0);
        cv::filter2D(m, m, -1, kernel);
    }
    // relief: the image plus its horizontal / vertical derivative times level / 2
    bool reliefHorz = k.count("reliefhorzenable") ? On(k, "ReliefHorzEnable") : On(k, "ReliefEnable");
    double reliefHorzLevel = k.count("reliefhorzlevel") ? Num(k, "ReliefHorzLevel", 1) : Num(k, "ReliefLevel", 1);
    for (int vert = 0; vert < 2; vert++)
    {
        if (!(vert ? On(k, "ReliefVertEnable") : reliefHorz)) continue;
        double level = vert ? Num(k, "ReliefVertLevel", 1) : reliefHorzLevel;
        cv::Mat kernel = (cv::Mat_<float>(1, 3) << -level / 2, 1, level / 2);
        if (vert) kernel = kernel.t();
        cv::filter2D(m, m, -1, kernel);
    }
    if (On(k, "Invert")) cdx_iplAdjustInvert(p);
    if (On(k, "InvertZero")) cdx_iplAdjustInvertGrayLevelExceptZero(p);

    p->img = m.clone();
    p->ipl.release();
    return true;
}

EXPORT bool cdx_spcXrayProcessingV1(CCdxImage *p, const char *iniFile, const char *section, bool)
{
    return XrayProcessing(p, iniFile, section);
}

EXPORT bool cdx_spcXrayProcessingV2(CCdxImage *p, const char *iniFile, const char *section, bool)
{
    return XrayProcessing(p, iniFile, section);
}
