/* Stand-in for the MAPI mail client that mapi32.dll's MAPISendDocuments opens (see README.md).
   It "sends" by copying each attached file into the outbox folder named by the setting
   PELLABEX_MAIL_OUTBOX, under the attachment's name. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_LOGIN_FAILURE 3
#define MAPI_E_ATTACHMENT_NOT_FOUND 11

static int is_file(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

static int copy_file(const char *from, const char *to)
{
    char buffer[65536];
    size_t n;
    FILE *in = fopen(from, "rb"), *out;
    if (!in)
        return 0;
    out = fopen(to, "wb");
    if (!out) {
        fclose(in);
        return 0;
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        fwrite(buffer, 1, n, out);
    fclose(in);
    return fclose(out) == 0;
}

/* Takes the next piece of list up to a delimiter; a path is made of pieces until it names a file,
   since the delimiter may also separate the folders of a path here. */
static const char *next_piece(const char *list, const char *delim, char *piece, size_t size, int whole_file)
{
    size_t used = 0;
    while (*list) {
        size_t n = strcspn(list, delim);
        if (used + n + 1 >= size)
            break;
        memcpy(piece + used, list, n);
        used += n;
        piece[used] = 0;
        list += n;
        if (!whole_file || is_file(piece) || !*list)
            return *list ? list + 1 : list;
        piece[used++] = *list++;
    }
    piece[used] = 0;
    return list;
}

int MAPISendDocuments(void *ui_param, const char *delim, const char *full_paths, const char *file_names, unsigned int reserved)
{
    const char *outbox = getenv("PELLABEX_MAIL_OUTBOX");
    char path[4096], name[1024], target[8192];
    if (!outbox || !*outbox || !full_paths)
        return MAPI_E_LOGIN_FAILURE;
    mkdir(outbox, 0777);
    while (*full_paths) {
        full_paths = next_piece(full_paths, delim, path, sizeof path, 1);
        if (!is_file(path))
            return MAPI_E_ATTACHMENT_NOT_FOUND;
        name[0] = 0;
        if (file_names && *file_names)
            file_names = next_piece(file_names, delim, name, sizeof name, 0);
        snprintf(target, sizeof target, "%s/%s", outbox, *name ? name : strrchr(path, '/') ? strrchr(path, '/') + 1 : path);
        if (!copy_file(path, target))
            return MAPI_E_FAILURE;
    }
    return SUCCESS_SUCCESS;
}
