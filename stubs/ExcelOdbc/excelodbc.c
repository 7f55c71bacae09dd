/* Stand-in for the Microsoft Excel ODBC driver ("Microsoft Excel Driver (*.xls)"): a workbook here is a SQLite
 * file whose tables are its sheets. This driver takes the workbook from Dbq= and hands everything else to the
 * SQLite ODBC driver, which takes its file only as Database=. It is linked to that driver, so every ODBC call
 * but the connect call below is the SQLite driver's own (which, like it, has no wide entry points: the driver
 * manager converts the wide calls). */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>

#define SQLITE_DRIVER "libsqlite3odbc.so"

static void *real(const char *name)
{
	void *driver = dlopen(SQLITE_DRIVER, RTLD_NOW | RTLD_NOLOAD);
	return driver ? dlsym(driver, name) : NULL;
}

/* "Driver={...}; DriverId=790; Dbq=file;" -> "NoCreat=1;Database=file;": Dbq names the database, Driver and
 * DriverId go, the rest is kept; as Excel's driver, it fails on a missing workbook rather than create one. */
static char *rewrite(const char *in)
{
	char *out = calloc(strlen(in) + 32, 1), *copy = strdup(in), *save = NULL;
	strcpy(out, "NoCreat=1;");
	for (char *part = strtok_r(copy, ";", &save); part; part = strtok_r(NULL, ";", &save))
	{
		while (*part == ' ') part++;
		if (!*part || !strncasecmp(part, "Driver=", 7) || !strncasecmp(part, "DriverId=", 9)) continue;
		if (!strncasecmp(part, "Dbq=", 4)) { strcat(out, "Database="); part += 4; }
		strcat(out, part);
		strcat(out, ";");
	}
	free(copy);
	return out;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC dbc, SQLHWND window, SQLCHAR *in, SQLSMALLINT inLength, SQLCHAR *out,
	SQLSMALLINT outMax, SQLSMALLINT *outLength, SQLUSMALLINT completion)
{
	SQLRETURN (SQL_API *connect)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT) =
		real("SQLDriverConnect");
	char *text = inLength == SQL_NTS ? strdup((char *)in) : strndup((char *)in, inLength);
	char *sqlite = rewrite(text);
	SQLRETURN result = connect(dbc, window, (SQLCHAR *)sqlite, SQL_NTS, out, outMax, outLength, completion);
	free(text);
	free(sqlite);
	return result;
}
