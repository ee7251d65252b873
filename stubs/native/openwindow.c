/* Stand-in for the browser's openWindow(url) that the WebGL page provides to the game's
   "__Internal" import: there is no browser here, so it only prints the address it was asked to
   open, and keeps the last one for the host to read. */
#include <stdio.h>
#include <string.h>

static char last[2048];

void openWindow(const char *url)
{
	snprintf(last, sizeof last, "%s", url ? url : "");
	printf("openWindow: %s\n", last);
	fflush(stdout);
}

const char *last_opened(void)
{
	return last;
}
