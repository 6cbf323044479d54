/* Stand-in for the native fingerprint-reader library pb_flex_h.dll, which is a device's library
 * and is not rebuilt: it exports only the functions BiometricBridge.ReaderBridge calls for readers
 * named by their string. Built by BelbeRel.csproj with gcc under the file name Mono loads.
 *
 * Readers and fingers come from environment variables, read at each call:
 *   PB_READERS  reader names separated by ';'
 *   PB_FINGERS  for each reader in the same order, a binary 8-bit greyscale PGM file (P5) with the
 *               finger on the sensor; an empty entry or a missing file: no finger.
 * No WSQ codec is served: the "WSQ" buffers of this stand-in are a plain run-length encoding
 * ("SWSQ", width, height, resolution as 32-bit little-endian, then count/value byte pairs).
 * Return codes: 0 ok, 1 bad argument or data, 2 cancelled, 6 unknown reader, 16 timed out. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <unistd.h>

typedef struct pb_image {
    uint32_t width, height, resolution, reserved_a, reserved_b;
    int32_t sensor, pixel_format, finger;
    uint8_t *pixels; /* width * height bytes, row by row */
} pb_image;

typedef void (*pb_callback)(int handle, void *context);

#define MAX_CAPTURES 16
#define POLL_MS 50
static struct { int in_use, reader; volatile int cancel; pb_image *frame; } captures[MAX_CAPTURES];

static pb_image *new_image(uint32_t width, uint32_t height, uint32_t resolution)
{
    pb_image *image = calloc(1, sizeof(pb_image));
    image->width = width; image->height = height; image->resolution = resolution;
    image->pixels = calloc((size_t)width * height + 1, 1);
    return image;
}

int pb_free_image(pb_image *image)
{
    if (image) { free(image->pixels); free(image); }
    return 0;
}

int pb_free(void *memory) { free(memory); return 0; }
int pb_initialize(void) { return 0; }
int pb_release(void) { return 0; }

/* The index-th ';'-separated entry of an environment variable, or "". */
static void env_entry(const char *variable, int index, char *out, size_t size)
{
    const char *list = getenv(variable), *end;
    out[0] = 0;
    for (; list && index > 0; index--) list = (list = strchr(list, ';')) ? list + 1 : NULL;
    if (!list) return;
    end = strchr(list, ';');
    size_t length = end ? (size_t)(end - list) : strlen(list);
    if (length >= size) length = size - 1;
    memcpy(out, list, length);
    out[length] = 0;
}

static int reader_count(void)
{
    const char *list = getenv("PB_READERS");
    int count = list && *list ? 1 : 0;
    for (; list && *list; list++) count += *list == ';';
    return count;
}

static int find_reader(const char *name)
{
    char entry[256];
    for (int i = 0; name && i < reader_count(); i++) {
        env_entry("PB_READERS", i, entry, sizeof entry);
        if (strcmp(entry, name) == 0) return i;
    }
    return -1;
}

int pb_list_readersA(char **readers, int *count)
{
    char entry[256];
    size_t used = 0;
    *count = reader_count();
    *readers = malloc(256 * (*count + 1));
    for (int i = 0; i < *count; i++) {
        env_entry("PB_READERS", i, entry, sizeof entry);
        strcpy(*readers + used, entry);
        used += strlen(entry) + 1;
    }
    return 0;
}

/* What the reader's sensor shows now: the finger image, or an empty (white) sensor. */
static pb_image *sensor_frame(int reader)
{
    char path[1024], magic[3] = {0};
    unsigned width, height, maxval;
    pb_image *image = NULL;
    env_entry("PB_FINGERS", reader, path, sizeof path);
    FILE *file = path[0] ? fopen(path, "rb") : NULL;
    if (file && fscanf(file, "%2s %u %u %u", magic, &width, &height, &maxval) == 4 && !strcmp(magic, "P5")
        && maxval < 256 && fgetc(file) != EOF) {
        image = new_image(width, height, 500);
        if (fread(image->pixels, 1, width * height, file) != width * height) { pb_free_image(image); image = NULL; }
    }
    if (file) fclose(file);
    if (!image) memset((image = new_image(256, 360, 500))->pixels, 255, 256 * 360);
    return image;
}

static pb_image *copy_image(const pb_image *source)
{
    pb_image *image = new_image(source->width, source->height, source->resolution);
    uint8_t *pixels = image->pixels;
    *image = *source;
    image->pixels = pixels;
    memcpy(pixels, source->pixels, source->width * source->height);
    return image;
}

/* Present: at least 5 % of the pixels are ridges (dark); quality from the contrast;
 * condition 0 ok, 1 too wet, 2 too dry, 3 too small, 4 bad finger. */
static void status_of(const pb_image *image, int *present, int *quality, int *condition)
{
    size_t n = (size_t)image->width * image->height, dark = 0;
    double sum = 0, squares = 0;
    for (size_t i = 0; i < n; i++) {
        dark += image->pixels[i] < 128;
        sum += image->pixels[i];
        squares += (double)image->pixels[i] * image->pixels[i];
    }
    double share = n ? (double)dark / n : 0, mean = n ? sum / n : 0;
    double deviation = n ? sqrt(squares / n - mean * mean) : 0;
    int finger = share >= 0.05;
    if (present) *present = finger;
    if (quality) *quality = finger ? (deviation >= 128 ? 100 : (int)(deviation * 100 / 128)) : 0;
    if (condition) *condition = !finger ? 4 : share > 0.75 ? 1 : share < 0.15 ? 3 : deviation < 25 ? 2 : 0;
}

int pb_finger_status(pb_image *image, int *present, int *quality, int *condition)
{
    if (!image) return 1;
    status_of(image, present, quality, condition);
    return 0;
}

static int valid_handle(int handle)
{
    return handle > 0 && handle <= MAX_CAPTURES && captures[handle - 1].in_use;
}

int pb_cb_finger_status(int handle, pb_image **image, int *present, int *quality, int *condition)
{
    if (!valid_handle(handle)) return 1;
    status_of(captures[handle - 1].frame, present, quality, condition);
    if (image) *image = copy_image(captures[handle - 1].frame);
    return 0;
}

int pb_cb_cancel(int handle)
{
    if (!valid_handle(handle)) return 1;
    captures[handle - 1].cancel = 1;
    return 0;
}

int pb_cancelA(const char *name)
{
    int reader = find_reader(name);
    if (reader < 0) return 6;
    for (int i = 0; i < MAX_CAPTURES; i++)
        if (captures[i].in_use && captures[i].reader == reader) captures[i].cancel = 1;
    return 0;
}

/* Bilinear scaling of an 8-bit image to width x height, into a buffer of its own. */
static int scale(const pb_image *image, uint32_t width, uint32_t height, uint8_t **buffer, uint32_t *size)
{
    if (!width || !height || !image->width || !image->height) return 1;
    *buffer = malloc(width * height);
    *size = width * height;
    for (uint32_t y = 0; y < height; y++)
        for (uint32_t x = 0; x < width; x++) {
            double sx = (x + 0.5) * image->width / width - 0.5, sy = (y + 0.5) * image->height / height - 0.5;
            if (sx < 0) sx = 0;
            if (sy < 0) sy = 0;
            uint32_t x0 = (uint32_t)sx, y0 = (uint32_t)sy;
            uint32_t x1 = x0 + 1 < image->width ? x0 + 1 : x0, y1 = y0 + 1 < image->height ? y0 + 1 : y0;
            double fx = sx - x0, fy = sy - y0;
            const uint8_t *p = image->pixels;
            double top = p[y0 * image->width + x0] * (1 - fx) + p[y0 * image->width + x1] * fx;
            double bottom = p[y1 * image->width + x0] * (1 - fx) + p[y1 * image->width + x1] * fx;
            (*buffer)[y * width + x] = (uint8_t)(top * (1 - fy) + bottom * fy + 0.5);
        }
    return 0;
}

int pb_get_image_for_viewing(pb_image *image, uint32_t width, uint32_t height, uint32_t flags, uint8_t **buffer, uint32_t *size)
{
    return image ? scale(image, width, height, buffer, size) : 1;
}

int pb_cb_get_image_for_viewing(int handle, uint32_t width, uint32_t height, uint32_t flags, uint8_t **buffer, uint32_t *size)
{
    return valid_handle(handle) ? scale(captures[handle - 1].frame, width, height, buffer, size) : 1;
}

/* Polls the sensor until it shows a finger (want_finger) or none, calling back at each look. */
static int poll_sensor(const char *name, uint32_t timeout, int want_finger, pb_image **image, pb_callback callback, void *context)
{
    int reader = find_reader(name), handle = 0, present, result;
    if (reader < 0) return 6;
    while (handle < MAX_CAPTURES && captures[handle].in_use) handle++;
    if (handle == MAX_CAPTURES) return 1;
    captures[handle].in_use = 1;
    captures[handle].reader = reader;
    captures[handle].cancel = 0;
    for (uint32_t waited = 0;; waited += POLL_MS) {
        pb_free_image(captures[handle].frame);
        captures[handle].frame = sensor_frame(reader);
        if (callback) callback(handle + 1, context);
        status_of(captures[handle].frame, &present, NULL, NULL);
        if (captures[handle].cancel) { result = 2; break; }
        if (present == want_finger) {
            if (image) *image = copy_image(captures[handle].frame);
            result = 0;
            break;
        }
        if (waited >= timeout) { result = 16; break; }
        usleep(POLL_MS * 1000);
    }
    pb_free_image(captures[handle].frame);
    captures[handle].frame = NULL;
    captures[handle].in_use = 0;
    return result;
}

int pb_capture_imageA(const char *name, uint32_t timeout, pb_image **image, pb_callback callback, void *context)
{
    return poll_sensor(name, timeout, 1, image, callback, context);
}

int pb_wait_for_no_fingerA(const char *name, uint32_t timeout, pb_callback callback, void *context)
{
    return poll_sensor(name, timeout, 0, NULL, callback, context);
}

int pb_capture_raw_imageA(const char *name, pb_image **image)
{
    int reader = find_reader(name);
    if (reader < 0) return 6;
    *image = sensor_frame(reader);
    return 0;
}

static void put32(uint8_t *at, uint32_t value)
{
    for (int i = 0; i < 4; i++) at[i] = (uint8_t)(value >> (8 * i));
}

static uint32_t get32(const uint8_t *at)
{
    return at[0] | at[1] << 8 | at[2] << 16 | (uint32_t)at[3] << 24;
}

/* An 8-bit BMP with a grey palette, rows bottom-up and padded to 4 bytes. */
int pb_image_to_bmp_buffer(pb_image *image, uint8_t **buffer, uint32_t *size)
{
    if (!image) return 1;
    uint32_t stride = (image->width + 3) & ~3u, offset = 14 + 40 + 1024;
    uint32_t ppm = (uint32_t)(image->resolution * 10000.0 / 254 + 0.5);
    *size = offset + stride * image->height;
    uint8_t *bmp = *buffer = calloc(*size, 1);
    bmp[0] = 'B'; bmp[1] = 'M';
    put32(bmp + 2, *size); put32(bmp + 10, offset);
    put32(bmp + 14, 40); put32(bmp + 18, image->width); put32(bmp + 22, image->height);
    bmp[26] = 1; bmp[28] = 8;
    put32(bmp + 34, stride * image->height); put32(bmp + 38, ppm); put32(bmp + 42, ppm); put32(bmp + 46, 256);
    for (int i = 0; i < 256; i++) bmp[54 + 4 * i] = bmp[55 + 4 * i] = bmp[56 + 4 * i] = (uint8_t)i;
    for (uint32_t y = 0; y < image->height; y++)
        memcpy(bmp + offset + (image->height - 1 - y) * stride, image->pixels + y * image->width, image->width);
    return 0;
}

int pb_bmp_buffer_to_image(const uint8_t *bmp, uint32_t size, pb_image **image)
{
    if (!bmp || size < 54 || bmp[0] != 'B' || bmp[1] != 'M' || bmp[28] != 8 || get32(bmp + 30) != 0) return 1;
    int32_t width = (int32_t)get32(bmp + 18), height = (int32_t)get32(bmp + 22);
    uint32_t rows = height < 0 ? -height : height, offset = get32(bmp + 10), stride = (width + 3) & ~3u;
    uint32_t colours = get32(bmp + 46) ? get32(bmp + 46) : 256, palette = 14 + get32(bmp + 14);
    if (width <= 0 || colours > 256 || palette + 4 * colours > size || offset + (uint64_t)stride * rows > size) return 1;
    uint8_t grey[256] = {0};
    for (uint32_t i = 0; i < colours; i++) {
        const uint8_t *c = bmp + palette + 4 * i; /* blue, green, red */
        grey[i] = (uint8_t)((c[2] * 299 + c[1] * 587 + c[0] * 114) / 1000);
    }
    *image = new_image(width, rows, (uint32_t)(get32(bmp + 38) * 254 / 10000.0 + 0.5));
    for (uint32_t y = 0; y < rows; y++) {
        const uint8_t *row = bmp + offset + (height < 0 ? y : rows - 1 - y) * stride;
        for (int32_t x = 0; x < width; x++) (*image)->pixels[y * width + x] = grey[row[x]];
    }
    return 0;
}

int pb_image_to_wsq_buffer(pb_image *image, uint8_t **buffer, uint32_t *size)
{
    if (!image) return 1;
    uint32_t n = image->width * image->height, used = 16;
    uint8_t *out = *buffer = malloc(16 + 2 * (size_t)n);
    memcpy(out, "SWSQ", 4);
    put32(out + 4, image->width); put32(out + 8, image->height); put32(out + 12, image->resolution);
    for (uint32_t i = 0; i < n;) {
        uint32_t run = 1;
        while (i + run < n && run < 255 && image->pixels[i + run] == image->pixels[i]) run++;
        out[used++] = (uint8_t)run;
        out[used++] = image->pixels[i];
        i += run;
    }
    *size = used;
    return 0;
}

int pb_wsq_buffer_to_image(const uint8_t *data, uint32_t size, pb_image **image)
{
    if (!data || size < 16 || memcmp(data, "SWSQ", 4)) return 1;
    pb_image *decoded = new_image(get32(data + 4), get32(data + 8), get32(data + 12));
    uint32_t n = decoded->width * decoded->height, filled = 0;
    for (uint32_t i = 16; i + 1 < size && filled < n; i += 2)
        for (uint32_t k = 0; k < data[i] && filled < n; k++) decoded->pixels[filled++] = data[i + 1];
    if (filled != n) { pb_free_image(decoded); return 1; }
    *image = decoded;
    return 0;
}
