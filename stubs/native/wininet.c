/* Stand-in for the Windows library wininet.dll: InternetSetCookie / InternetGetCookie
   keep cookies in memory per scheme+host+port, for WebServiceClient under Mono. */
#include <stdlib.h>
#include <stdio.h>
#include <string.h>

typedef struct Cookie { char *site, *name, *value; struct Cookie *next; } Cookie;
static Cookie *cookies;

/* "http://host:port/path" -> "http://host:port" */
static char *site_of(const char *url)
{
    const char *p = strstr(url, "://");
    p = p ? p + 3 : url;
    size_t n = (size_t)(p - url) + strcspn(p, "/?#");
    char *s = malloc(n + 1);
    memcpy(s, url, n);
    s[n] = 0;
    return s;
}

static char *copy(const char *s, size_t n)
{
    char *r = malloc(n + 1);
    memcpy(r, s, n);
    r[n] = 0;
    return r;
}

int InternetSetCookie(const char *url, const char *name, const char *data)
{
    if (!url || !data) return 0;
    size_t len = strcspn(data, ";");
    const char *eq = memchr(data, '=', len);
    char *cname, *value;
    if (name && *name) { cname = copy(name, strlen(name)); value = copy(data, len); }
    else if (eq) { cname = copy(data, (size_t)(eq - data)); value = copy(eq + 1, len - (size_t)(eq - data) - 1); }
    else { cname = copy("", 0); value = copy(data, len); }
    char *site = site_of(url);
    Cookie **p = &cookies;
    for (; *p; p = &(*p)->next)
        if (!strcmp((*p)->site, site) && !strcmp((*p)->name, cname)) {
            free(site); free(cname); free((*p)->value); (*p)->value = value;
            return 1;
        }
    *p = calloc(1, sizeof **p);
    (*p)->site = site; (*p)->name = cname; (*p)->value = value;
    return 1;
}

int InternetGetCookie(const char *url, const char *name, char *buffer, int *size)
{
    if (!url || !size) return 0;
    char *site = site_of(url), *all = copy("", 0);
    size_t len = 0;
    int found = 0;
    for (Cookie *c = cookies; c; c = c->next) {
        if (strcmp(c->site, site) || (name && *name && strcmp(c->name, name))) continue;
        all = realloc(all, len + strlen(c->name) + strlen(c->value) + 4);
        len += sprintf(all + len, "%s%s%s%s", found ? "; " : "", c->name, *c->name ? "=" : "", c->value);
        found = 1;
    }
    int ok = found && buffer && (size_t)*size > len;
    if (ok) memcpy(buffer, all, len + 1);
    *size = !found ? -1 : ok ? (int)len : (int)len + 1;
    free(site);
    free(all);
    return ok;
}
