/*
 * Stand-in for the Windows kernel32 functions the programs call through P/Invoke, built as
 * libkernel32.so for mono: the private-profile (INI file) functions with Windows' behaviour, and
 * the process functions Util.RunExecUseWin32 calls (a .exe is run through mono).
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

/* ---- INI files ---------------------------------------------------------------------------- */

typedef struct { char *text; size_t len; } Buf;

static char *unix_path(const char *path) {
    char *p = strdup(path ? path : ""), *c;
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}

static Buf read_file(const char *path) {
    Buf b = { NULL, 0 };
    char *up = unix_path(path);
    FILE *f = fopen(up, "rb");
    free(up);
    if (!f) return b;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    b.text = malloc(n + 1);
    b.len = fread(b.text, 1, n, f);
    b.text[b.len] = 0;
    fclose(f);
    return b;
}

/* Trims blanks on both sides in place and returns the start. */
static char *trim(char *s) {
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* The lines of a file, each a separate string (the buffer is cut at line ends). */
typedef struct { char **line; int count; Buf buf; } Lines;

static Lines split_lines(const char *path) {
    Lines l = { NULL, 0, read_file(path) };
    char *s = l.buf.text, *nl;
    if (!s) return l;
    if ((unsigned char)s[0] == 0xEF && (unsigned char)s[1] == 0xBB && (unsigned char)s[2] == 0xBF) s += 3;
    while (*s) {
        l.line = realloc(l.line, sizeof(char *) * (l.count + 1));
        l.line[l.count++] = s;
        nl = strchr(s, '\n');
        if (!nl) break;
        *nl = 0;
        s = nl + 1;
    }
    return l;
}

static void free_lines(Lines *l) { free(l->line); free(l->buf.text); }

/* A section header's name ("[name]"), or NULL when the line is not one. */
static int section_name(const char *line, char *out, size_t size) {
    char tmp[1024], *t, *e;
    snprintf(tmp, sizeof tmp, "%s", line);
    t = trim(tmp);
    if (*t != '[' || !(e = strchr(t, ']'))) return 0;
    *e = 0;
    snprintf(out, size, "%s", trim(t + 1));
    return 1;
}

/* Splits "key=value" into its trimmed parts; returns 0 for lines without '=' or comments. */
static int key_value(const char *line, char *key, size_t ksize, char *val, size_t vsize) {
    char tmp[4096], *t, *eq;
    snprintf(tmp, sizeof tmp, "%s", line);
    t = trim(tmp);
    if (*t == ';' || *t == '[' || !(eq = strchr(t, '='))) return 0;
    *eq = 0;
    snprintf(key, ksize, "%s", trim(t));
    if (val) snprintf(val, vsize, "%s", trim(eq + 1));
    return 1;
}

/* Copies a string into a caller's buffer of size chars, cut to fit; returns the count copied. */
static int copy_out(char *dst, int size, const char *src) {
    int n = (int)strlen(src);
    if (size <= 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(dst, src, n);
    dst[n] = 0;
    return n;
}

/* Appends one name to a double-null-terminated list; returns the new length (final nulls excluded). */
static int list_add(char *dst, int size, int pos, const char *name) {
    int n = (int)strlen(name);
    if (pos + n + 2 > size) n = size - 2 - pos;
    if (n < 0) return pos;
    memcpy(dst + pos, name, n);
    dst[pos + n] = 0;
    dst[pos + n + 1] = 0;
    return pos + n + 1;
}

/* Finds a key's value; returns 1 when found. */
static int find_value(const char *file, const char *section, const char *key, char *val, size_t vsize) {
    Lines l = split_lines(file);
    char name[1024], k[1024];
    int in = 0, found = 0, i;
    for (i = 0; i < l.count && !found; i++) {
        if (section_name(l.line[i], name, sizeof name)) in = strcasecmp(name, section) == 0;
        else if (in && key_value(l.line[i], k, sizeof k, val, vsize) && strcasecmp(k, key) == 0) found = 1;
    }
    free_lines(&l);
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size,
                            const char *file) {
    Lines l;
    char name[1024], k[1024], val[4096];
    int pos = 0, in = 0, i;
    if (size <= 0 || !ret) return 0;
    ret[0] = 0;
    if (section && key) {
        if (!find_value(file, section, key, val, sizeof val)) snprintf(val, sizeof val, "%s", def ? def : "");
        size_t n = strlen(val);
        if (n >= 2 && (val[0] == '"' || val[0] == '\'') && val[n - 1] == val[0]) {
            val[n - 1] = 0;
            return copy_out(ret, size, val + 1);
        }
        return copy_out(ret, size, val);
    }
    /* A null section lists the sections, a null key the keys of the section. */
    if (size > 1) ret[1] = 0;
    l = split_lines(file);
    for (i = 0; i < l.count; i++) {
        if (section_name(l.line[i], name, sizeof name)) {
            in = section && strcasecmp(name, section) == 0;
            if (!section) pos = list_add(ret, size, pos, name);
        }
        else if (in && key_value(l.line[i], k, sizeof k, NULL, 0)) pos = list_add(ret, size, pos, k);
    }
    free_lines(&l);
    return pos;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file) {
    char val[4096];
    if (!find_value(file, section, key, val, sizeof val)) return def;
    return (int)strtol(val, NULL, 10);
}

int GetPrivateProfileSectionNames(char *ret, unsigned int size, const char *file) {
    return GetPrivateProfileString(NULL, NULL, "", ret, (int)size, file);
}

int GetPrivateProfileSection(const char *section, char *ret, unsigned int size, const char *file) {
    Lines l = split_lines(file);
    char name[1024], tmp[4096];
    int pos = 0, in = 0, i;
    if (size == 0) return 0;
    ret[0] = 0;
    if (size > 1) ret[1] = 0;
    for (i = 0; i < l.count; i++) {
        if (section_name(l.line[i], name, sizeof name)) in = strcasecmp(name, section) == 0;
        else if (in) {
            snprintf(tmp, sizeof tmp, "%s", l.line[i]);
            char *t = trim(tmp);
            if (*t && *t != ';') pos = list_add(ret, (int)size, pos, t);
        }
    }
    free_lines(&l);
    return pos;
}

/* A null key deletes the section, a null value the key; the file is made on first write. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file) {
    Lines l = split_lines(file);
    char name[1024], k[1024], *up;
    int in = 0, done = 0, sect_seen = 0, i;
    FILE *f;
    if (!section) { free_lines(&l); return 0; }
    up = unix_path(file);
    f = fopen(up, "wb");
    free(up);
    if (!f) { free_lines(&l); return 0; }
    for (i = 0; i < l.count; i++) {
        const char *line = l.line[i];
        int is_sect = section_name(line, name, sizeof name);
        if (is_sect) {
            if (in && !done && key && val) {
                fprintf(f, "%s=%s\r\n", key, val);
                done = 1;
            }
            in = strcasecmp(name, section) == 0;
            if (in) sect_seen = 1;
            if (in && !key) continue;
        }
        else if (in) {
            if (!key) continue;
            if (key_value(line, k, sizeof k, NULL, 0) && strcasecmp(k, key) == 0) {
                if (val && !done) fprintf(f, "%s=%s\r\n", key, val);
                done = 1;
                continue;
            }
        }
        fputs(line, f);
        if (!strchr(line, '\r')) fputc('\r', f);
        fputc('\n', f);
    }
    if (key && val && !done) {
        if (!sect_seen) fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fclose(f);
    free_lines(&l);
    return 1;
}

/* ---- processes ---------------------------------------------------------------------------- */

typedef struct { void *hProcess, *hThread; uint32_t pid, tid; } __attribute__((packed)) PROCESS_INFORMATION;

static struct { pid_t pid; int done, code; } procs[64];

/* Splits a Windows command line into arguments (blanks separate, quotes group). */
static int split_args(const char *cmd, char **argv, int max) {
    int argc = 0;
    const char *s = cmd ? cmd : "";
    while (*s && argc < max - 1) {
        char arg[4096];
        int n = 0, quoted = 0;
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        while (*s && (quoted || (*s != ' ' && *s != '\t'))) {
            if (*s == '"') quoted = !quoted;
            else if (n < (int)sizeof arg - 1) arg[n++] = *s;
            s++;
        }
        arg[n] = 0;
        argv[argc++] = strdup(arg);
    }
    argv[argc] = NULL;
    return argc;
}

/* Without an application name the first token of the command line is the program; with one, every
 * token of the command line is an argument. A .exe is run through mono. */
int CreateProcess(const char *app, const char *cmdline, void *pa, void *ta, int inherit, unsigned int flags,
                  void *env, const char *curdir, void *startup, PROCESS_INFORMATION *pi) {
    char *toks[256], *argv[260];
    int ntok = split_args(cmdline, toks, 256), argc = 0, i, first = 0;
    char *prog = app ? unix_path(app) : (ntok ? unix_path(toks[first++]) : NULL);
    size_t len;
    pid_t pid;
    if (!prog || access(prog, F_OK) != 0) { free(prog); return 0; }
    len = strlen(prog);
    if (len > 4 && strcasecmp(prog + len - 4, ".exe") == 0) argv[argc++] = "mono";
    argv[argc++] = prog;
    for (i = first; i < ntok; i++) argv[argc++] = toks[i];
    argv[argc] = NULL;
    pid = fork();
    if (pid < 0) return 0;
    if (pid == 0) {
        if (curdir) { char *d = unix_path(curdir); if (chdir(d) != 0) _exit(127); }
        execvp(argv[0], argv);
        _exit(127);
    }
    for (i = 0; i < 64; i++) if (procs[i].pid == 0) { procs[i].pid = pid; procs[i].done = 0; break; }
    memset(pi, 0, sizeof *pi);
    pi->hProcess = (void *)(intptr_t)pid;
    pi->pid = (uint32_t)pid;
    for (i = 0; i < ntok; i++) free(toks[i]);
    free(prog);
    return 1;
}

static int slot(void *h) {
    int i;
    for (i = 0; i < 64; i++) if (procs[i].pid && procs[i].pid == (pid_t)(intptr_t)h) return i;
    return -1;
}

/* Reaps the process if it has ended; returns 1 when it has. */
static int reap(int s, int block) {
    int status;
    if (procs[s].done) return 1;
    if (waitpid(procs[s].pid, &status, block ? 0 : WNOHANG) == procs[s].pid) {
        procs[s].done = 1;
        procs[s].code = WIFEXITED(status) ? WEXITSTATUS(status) : 1;
    }
    return procs[s].done;
}

unsigned int WaitForSingleObject(void *h, unsigned int ms) {
    int s = slot(h);
    struct timespec nap = { 0, 10 * 1000000 };
    unsigned int waited = 0;
    if (s < 0) return 0xFFFFFFFF;                       /* WAIT_FAILED */
    if (ms == 0xFFFFFFFF) { reap(s, 1); return 0; }     /* WAIT_OBJECT_0 */
    while (!reap(s, 0)) {
        if (waited >= ms) return 0x102;                 /* WAIT_TIMEOUT */
        nanosleep(&nap, NULL);
        waited += 10;
    }
    return 0;
}

int GetExitCodeProcess(void *h, unsigned int *code) {
    int s = slot(h);
    if (s < 0) return 0;
    *code = reap(s, 0) ? (unsigned int)procs[s].code : 259; /* STILL_ACTIVE */
    return 1;
}

int CloseHandle(void *h) {
    int s = slot(h);
    if (s >= 0 && procs[s].done) procs[s].pid = 0;
    return 1;
}

/* ---- memory and paths --------------------------------------------------------------------- */

int SetProcessWorkingSetSize(void *process, int min, int max) { return 1; }

/* There are no 8.3 names here: the short form of a path is the path itself. */
int GetShortPathName(const char *longPath, char *shortPath, int size) {
    int n = (int)strlen(longPath);
    if (n + 1 > size) return n + 1;
    memcpy(shortPath, longPath, n + 1);
    return n;
}
