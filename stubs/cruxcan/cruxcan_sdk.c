/* Stand-in for the Cruxcan plate scanner SDK (cruxcan_sdk.dll) that XrayCruxcan loads as
 * ..\cruxcan_sdk.dll (mapped to libcruxcan_sdk.so by a dllmap in LanveZa.exe.config).
 * No scanner is attached here: opening connects one simulated scanner, which reports
 * "waiting" then "ready" through the status callback; with acquire-after-scan set, a plate is
 * scanned a moment later and pushed as a generated 16-bit image with "transfer" status and
 * progress callbacks.
 * Its scanner information carries a device identifier whose labeler code is not a licensed one. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { ss_disconnected = 0, ss_waiting = 1, ss_ready = 2, ss_scan = 3, ss_transfer = 4 };

typedef struct {
    unsigned short offset;
    signed char ip;
    unsigned char image_resolution; /* 0 super (0.025 mm), 1 high (0.05 mm) */
    int width;
    int height;
    unsigned short *image_data;
} CRUXCAN_IMAGE;

typedef struct {
    void (*scanner_status_event)(int status);
    void (*image_rcv_done_event)(CRUXCAN_IMAGE *image);
    void (*image_list_rcv_done_event)(void *image_list);
    void (*image_progress_event)(int pct);
    void (*twain_scan_event)(signed char *file_name);
    void (*twain_cancel_event)(void);
} __attribute__((packed)) CALLBACK_SET;

typedef struct {
    char delim0[4], const0[4], company[6], type[4], delim1[4], promonth[6], delim2[4];
    char model[3], obl[3], offset[2], delim3[4], pn[6], nullTerm;
} __attribute__((packed)) UDI;

typedef struct {
    unsigned char struct_ver[4];
    char name[20];
    unsigned char fw_ver[4], fpga_ver[4], ip_addr[4], mac_addr[6], rserved1[2];
    UDI udi;
    char rserved2[1];
    int status;
    unsigned char bytes[412];
} __attribute__((packed)) SCANNER_INFO;

static CALLBACK_SET callbacks;
static volatile int is_open = 0;
static volatile int status = ss_disconnected;
static volatile long acquire_after_scan = 0;
static volatile long session = 0;

static void set_status(int s)
{
    status = s;
    if (is_open && callbacks.scanner_status_event) callbacks.scanner_status_event(s);
}

/* Transfers the scanned plate: a dark field with a brighter tooth-like shape, 16 bits a pixel. */
static void transfer_plate(void)
{
    CRUXCAN_IMAGE image = { 0, 0, 1, 800, 1000, NULL };
    int x, y, pct;
    set_status(ss_transfer);
    image.image_data = malloc((size_t)image.width * image.height * 2);
    for (y = 0; y < image.height; y++) {
        for (x = 0; x < image.width; x++) {
            double dx = (x - image.width * 0.5) / (image.width * 0.3);
            double dy = (y - image.height * 0.5) / (image.height * 0.4);
            double d = dx * dx + dy * dy;
            double v = d < 1.0 ? 45000 - 20000 * d : 8000;
            image.image_data[y * image.width + x] = (unsigned short)(v + rand() % 2000);
        }
        pct = (y + 1) * 100 / image.height;
        if (pct % 20 == 0 && (y * 100 / image.height) != pct && is_open && callbacks.image_progress_event)
            callbacks.image_progress_event(pct);
    }
    if (is_open && callbacks.image_rcv_done_event) callbacks.image_rcv_done_event(&image);
    free(image.image_data);
    if (is_open) status = ss_ready;
}

/* arg is the session of this open: a later close and open ends this scanner's plates. */
static void *connect_thread(void *arg)
{
    usleep(300000);
    set_status(ss_waiting);
    usleep(500000);
    set_status(ss_ready);
    usleep(1500000);
    if (acquire_after_scan && is_open && session == (long)arg) transfer_plate();
    return NULL;
}

int open_scanner_sdk(int hwnd, CALLBACK_SET *cb_set, const unsigned short *dir_path)
{
    pthread_t thread;
    (void)hwnd; (void)dir_path;
    if (cb_set == NULL) return 0;
    callbacks = *cb_set;
    is_open = 1;
    if (pthread_create(&thread, NULL, connect_thread, (void *)++session) == 0) pthread_detach(thread);
    return 1;
}

void close_scanner_sdk(void)
{
    is_open = 0;
    status = ss_disconnected;
}

int set_acquire_after_scan(long push_image)
{
    acquire_after_scan = push_image;
    return 1;
}

/* The vendor dialogs have no window here: they report success. */
int show_option_dlg(int show) { (void)show; return is_open; }
int show_image_list_dlg(int show) { (void)show; return is_open; }

int get_scanner_information(SCANNER_INFO *info)
{
    if (!is_open || info == NULL) return 0;
    memset(info, 0, sizeof(*info));
    info->struct_ver[0] = 1;
    strcpy(info->name, "Cruxcan (stand-in)");
    memcpy(&info->udi, "(01)00000000000000(11)260101(21)CRXX0000(10)000001", sizeof(UDI) - 1);
    info->status = status;
    return 1;
}
