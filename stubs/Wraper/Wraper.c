/*
 * Stand-in for the native converter Wraper.dll that turns a LandXML file into a device's job
 * database. That converter is outside code for a device's format and can't be had here: this
 * plain replacement only writes the LandXML file it is given into the job folder, under the
 * job's name, and returns 0. When it can't, it returns non-zero and writes the log
 * (LandXml2Dbx.log in the temp folder) that the Viewer's export reads.
 * Built as a shared library named Wraper.dll so that the existing DllImport finds it under Mono.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

/* The strings come as UTF-16 (LPWStr); the paths are turned into UTF-8. */
static char *to_utf8(const uint16_t *text)
{
    size_t n = 0, i, o = 0;
    char *out;
    while (text[n]) n++;
    out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) {
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        }
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

static void write_log(const char *message, const char *path)
{
    const char *dir = getenv("TMPDIR");
    char logName[4096];
    FILE *log;
    if (dir == NULL || *dir == 0) dir = "/tmp";
    snprintf(logName, sizeof logName, "%s/LandXml2Dbx.log", dir);
    log = fopen(logName, "w");
    if (log == NULL) return;
    fprintf(log, "LandXml2Dbx\n%s: %s\n", message, path);
    fclose(log);
}

int Convert(int type, const uint16_t *landXmlFilename, const uint16_t *jobLocation, const uint16_t *jobName,
            int overwrite, double toleranceH, double toleranceV, int stationShiftUsed, void *hwnd)
{
    char *source = to_utf8(landXmlFilename), *folder = to_utf8(jobLocation), *name = to_utf8(jobName);
    char target[4096], buffer[65536];
    FILE *in, *out;
    size_t read;
    int result = 0;

    snprintf(target, sizeof target, "%s/%s.xml", folder, name);
    in = fopen(source, "rb");
    if (in == NULL) {
        write_log("Cannot read the LandXML file", source);
        result = 1;
    } else {
        out = fopen(target, "wb");
        if (out == NULL) {
            write_log("Cannot write the job", target);
            result = 2;
        } else {
            while ((read = fread(buffer, 1, sizeof buffer, in)) > 0) fwrite(buffer, 1, read, out);
            fclose(out);
        }
        fclose(in);
    }
    free(source); free(folder); free(name);
    return result;
}
