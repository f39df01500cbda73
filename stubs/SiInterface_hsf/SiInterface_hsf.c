/* Stand-in for the insurance centre's native library SiInterface_hsf.dll (not rebuilt here).
 * INIT always succeeds. BUSINESS_HANDLE answers a request from SiInterface_hsf.txt beside this
 * library: the first line "infno<TAB>match<TAB>output" whose infno is the request's and whose match
 * text occurs in the request (empty: any). "$name" in the output is replaced by the request's value
 * of "name". */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <ctype.h>

int INIT(char *err)
{
    err[0] = 0;
    return 0;
}

/* Copies the value of "name" in the request into out, without quotes. */
static char *value(const char *in, const char *name, size_t len, char *out)
{
    char key[128];
    snprintf(key, sizeof key, "\"%.*s\":", (int)len, name);
    const char *p = strstr(in, key);
    if (!p) return out;
    p += strlen(key);
    if (*p == '"') {
        for (p++; *p && *p != '"'; p++) {
            if (*p == '\\' && p[1]) *out++ = *p++;
            *out++ = *p;
        }
    } else {
        while (*p && *p != ',' && *p != '}' && *p != ']') *out++ = *p++;
    }
    return out;
}

int BUSINESS_HANDLE(char *in, char *out)
{
    char infno[16] = "", path[1024], line[8192];
    const char *p = strstr(in, "\"infno\":\"");
    if (p) sscanf(p + 9, "%15[^\"]", infno);
    Dl_info info;
    dladdr((void *)BUSINESS_HANDLE, &info);
    snprintf(path, sizeof path, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "SiInterface_hsf.txt");
    FILE *f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f)) {
        char *match = strchr(line, '\t'), *tmpl = match ? strchr(match + 1, '\t') : NULL;
        if (!tmpl) continue;
        *match++ = 0;
        *tmpl++ = 0;
        tmpl[strcspn(tmpl, "\r\n")] = 0;
        if (strcmp(line, infno) || (*match && !strstr(in, match))) continue;
        char *o = out + sprintf(out, "{\"infcode\":\"0\",\"err_msg\":\"\",\"output\":");
        for (const char *t = tmpl; *t; ) {
            if (*t == '$') {
                size_t n = 1;
                while (isalnum((unsigned char)t[n]) || t[n] == '_') n++;
                o = value(in, t + 1, n - 1, o);
                t += n;
            } else {
                *o++ = *t++;
            }
        }
        strcpy(o, "}");
        fclose(f);
        return 0;
    }
    if (f) fclose(f);
    sprintf(out, "{\"infcode\":\"-1\",\"err_msg\":\"医保中心未找到交易%s的数据\"}", infno);
    return -1;
}
