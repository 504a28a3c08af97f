/*
 * Stand-in for the instrument and its D2XX USB library (libftd2xx.so, loaded for "ftd2xx.dll").
 * It is not the vendor's library and drives no hardware: it implements only the D2XX calls the
 * program makes, answers its commands, and plays the records of a scenario file.
 *
 *   FTD2XX_SCENARIO  scenario file; without it no device is listed
 *   FTD2XX_LOG       optional file; each command received is appended as "<id> <hex payload>"
 *
 * Scenario lines (hex without spaces, '#' starts a comment):
 *   reply <command> <hex>   answer that command with record id = command and this payload
 *   gps <id> <hex>          a GPS record (16 or 48), one sent every second, lines in turn
 *   packet <MHz> <hex>      a WiFi packet: record 17 in packet mode, 18 in single-MAC modes
 *   noise <MHz> <hex>       record 21, sent in packet mode about once a second
 *   floor <dBm>             spectrum level where no signal is
 *   signal <MHz> <dBm>      spectrum level of bins within 1 MHz of MHz
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define FT_OK 0
#define FT_DEVICE_NOT_FOUND 2
#define MAX_ENTRIES 64
#define MAX_PAYLOAD 2048
#define SEGMENT_BINS 250

typedef struct {
	int key;          /* command, record id */
	double mhz;
	unsigned char data[MAX_PAYLOAD];
	int len;
} entry;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static entry replies[MAX_ENTRIES], gps[MAX_ENTRIES], packets[MAX_ENTRIES], noises[MAX_ENTRIES], signals[MAX_ENTRIES];
static int nreplies, ngps, npackets, nnoises, nsignals;
static double floor_dbm = -100;
static int loaded;

static unsigned char *out;
static size_t outlen, outcap;

static int mode;
static double tuned_mhz;
static unsigned char mac[6];
static int have_scan;
static unsigned char scan[21];    /* command 6 payload after the id byte */
static long long last_gps, last_packet, last_noise, last_sweep;
static int next_gps, next_packet;

static long long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (long long)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

static int parse_hex(const char *s, unsigned char *dst)
{
	int n = 0;
	unsigned int b;
	while (n < MAX_PAYLOAD && sscanf(s, "%2x", &b) == 1) {
		dst[n++] = (unsigned char)b;
		s += 2;
	}
	return n;
}

static void add(entry *list, int *count, int key, double mhz, const char *hex)
{
	if (*count >= MAX_ENTRIES)
		return;
	entry *e = &list[(*count)++];
	e->key = key;
	e->mhz = mhz;
	e->len = hex ? parse_hex(hex, e->data) : 0;
}

static int load_scenario(void)
{
	const char *name = getenv("FTD2XX_SCENARIO");
	FILE *f = name ? fopen(name, "r") : NULL;
	char line[8192], word[16], hex[2 * MAX_PAYLOAD + 1];
	double a, b;

	nreplies = ngps = npackets = nnoises = nsignals = 0;
	floor_dbm = -100;
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		char *hash = strchr(line, '#');
		if (hash)
			*hash = 0;
		if (sscanf(line, "%15s", word) != 1)
			continue;
		if (!strcmp(word, "reply") && sscanf(line, "%*s %lf %4096s", &a, hex) == 2)
			add(replies, &nreplies, (int)a, 0, hex);
		else if (!strcmp(word, "gps") && sscanf(line, "%*s %lf %4096s", &a, hex) == 2)
			add(gps, &ngps, (int)a, 0, hex);
		else if (!strcmp(word, "packet") && sscanf(line, "%*s %lf %4096s", &a, hex) == 2)
			add(packets, &npackets, 0, a, hex);
		else if (!strcmp(word, "noise") && sscanf(line, "%*s %lf %4096s", &a, hex) == 2)
			add(noises, &nnoises, 21, a, hex);
		else if (!strcmp(word, "floor") && sscanf(line, "%*s %lf", &a) == 1)
			floor_dbm = a;
		else if (!strcmp(word, "signal") && sscanf(line, "%*s %lf %lf", &a, &b) == 2) {
			add(signals, &nsignals, (int)b, a, NULL);
		}
	}
	fclose(f);
	return 1;
}

/* Appends one byte to the read queue, escaping 0x11. */
static void put(unsigned char b, int escape)
{
	if (outlen + 2 > outcap) {
		outcap = outcap ? outcap * 2 : 65536;
		out = realloc(out, outcap);
	}
	out[outlen++] = b;
	if (escape && b == 0x11)
		out[outlen++] = 0x14;
}

/* Queues a record: 11 12, id, payload, checksum (id XOR payload XOR checksum = 0), 11 13. */
static void send_record(int id, const unsigned char *p, int len)
{
	unsigned char cs = (unsigned char)id;
	put(0x11, 0);
	put(0x12, 0);
	put((unsigned char)id, 1);
	for (int i = 0; i < len; i++) {
		put(p[i], 1);
		cs ^= p[i];
	}
	put(cs, 1);
	put(0x11, 0);
	put(0x13, 0);
}

static unsigned int be(const unsigned char *p, int n)
{
	unsigned int v = 0;
	for (int i = 0; i < n; i++)
		v = v << 8 | p[i];
	return v;
}

static void le(unsigned char *p, unsigned int v, int n)
{
	for (int i = 0; i < n; i++)
		p[i] = (unsigned char)(v >> (8 * i));
}

static int tuned_to(double mhz)
{
	return mhz > tuned_mhz - 0.1 && mhz < tuned_mhz + 0.1;
}

static void log_command(const unsigned char *c, int len)
{
	const char *name = getenv("FTD2XX_LOG");
	FILE *f = name ? fopen(name, "a") : NULL;
	if (!f)
		return;
	fprintf(f, "%d ", c[0]);
	for (int i = 1; i < len; i++)
		fprintf(f, "%02x", c[i]);
	fprintf(f, "\n");
	fclose(f);
}

/* One unframed command: id byte, then its fields as Evrafen.Toolbox.ToBytes writes them. */
static void command(const unsigned char *c, int len)
{
	unsigned char p[4];

	log_command(c, len);
	switch (c[0]) {
	case 3:
		if (len < 2)
			return;
		mode = c[1];
		send_record(3, &c[1], 1);
		return;
	case 4:
		if (len < 5)
			return;
		tuned_mhz = be(&c[1], 4) / 5.0;
		le(p, be(&c[1], 4), 4);
		send_record(4, p, 4);
		return;
	case 6:
		if (len < 22)
			return;
		memcpy(scan, &c[1], 21);
		have_scan = 1;
		return;
	case 8:
		if (len >= 9)
			memcpy(mac, &c[3], 6);
		break;
	}
	for (int i = 0; i < nreplies; i++)
		if (replies[i].key == c[0])
			send_record(c[0], replies[i].data, replies[i].len);
}

/* One sweep over the requested bins of the last command 6, in segments. */
static void sweep(void)
{
	unsigned char r[27 + 2 * SEGMENT_BINS];
	unsigned int start = be(&scan[9], 4), total = be(&scan[13], 4), stride = be(&scan[17], 2);
	unsigned int first, n, i, k;

	if (stride == 0)
		stride = 1;
	for (first = 0; first < total; first += n) {
		n = total - first < SEGMENT_BINS ? total - first : SEGMENT_BINS;
		r[0] = scan[8];
		le(&r[1], start, 4);
		le(&r[5], total, 4);
		le(&r[9], stride, 2);
		le(&r[11], be(&scan[19], 2), 2);   /* samples code */
		le(&r[13], be(&scan[2], 2), 2);    /* trigger power */
		le(&r[15], be(&scan[4], 2), 2);    /* trigger delay */
		le(&r[17], be(&scan[6], 2), 2);    /* reference level */
		le(&r[19], be(&scan[0], 2), 2);    /* flags */
		le(&r[21], start + first, 4);
		le(&r[25], n, 2);
		for (i = 0; i < n; i++) {
			double mhz = (start + (first + i) * stride) * 0.05, dbm = floor_dbm;
			for (k = 0; k < (unsigned int)nsignals; k++)
				if (mhz > signals[k].mhz - 1 && mhz < signals[k].mhz + 1 && signals[k].key > dbm)
					dbm = signals[k].key;
			le(&r[27 + 2 * i], (unsigned int)(int)(dbm * 16), 2);
		}
		send_record(19, r, 27 + 2 * n);
	}
}

/* Queues what the instrument would have sent since the last call. */
static void pump(void)
{
	long long now = now_ms();

	if (ngps && now - last_gps >= 1000) {
		entry *e = &gps[next_gps++ % ngps];
		send_record(e->key, e->data, e->len);
		last_gps = now;
	}
	if (now - last_packet >= 100) {
		int sent = 0;
		for (int tries = 0; tries < npackets && sent < 3; tries++) {
			entry *e = &packets[next_packet++ % npackets];
			if (!tuned_to(e->mhz))
				continue;
			if (mode == 1) {
				send_record(17, e->data, e->len);
				sent++;
			} else if ((mode == 2 || mode == 5) && e->len >= 24 && !memcmp(&e->data[18], mac, 6)) {
				send_record(18, e->data, e->len);
				sent++;
			}
		}
		last_packet = now;
	}
	if (mode == 1 && now - last_noise >= 1000) {
		for (int i = 0; i < nnoises; i++)
			if (tuned_to(noises[i].mhz))
				send_record(21, noises[i].data, noises[i].len);
		last_noise = now;
	}
	if (mode == 3 && have_scan && now - last_sweep >= 200) {
		sweep();
		last_sweep = now;
	}
}

int FT_CreateDeviceInfoList(unsigned int *n)
{
	pthread_mutex_lock(&lock);
	loaded = load_scenario();
	*n = loaded ? 1 : 0;
	pthread_mutex_unlock(&lock);
	return FT_OK;
}

int FT_GetDeviceInfoList(unsigned char *list, unsigned int *n)
{
	if (!loaded || *n < 1) {
		*n = 0;
		return FT_OK;
	}
	memset(list, 0, 100);
	le(&list[8], 0x09D60501, 4);
	memcpy(&list[16], "STANDIN1", 8);
	memcpy(&list[32], "Instrument stand-in", 19);
	*n = 1;
	return FT_OK;
}

int FT_Open(unsigned int index, void **handle)
{
	if (!loaded || index != 0)
		return FT_DEVICE_NOT_FOUND;
	pthread_mutex_lock(&lock);
	outlen = 0;
	mode = 0;
	tuned_mhz = 0;
	have_scan = 0;
	memset(mac, 0, sizeof mac);
	last_gps = last_packet = last_noise = last_sweep = now_ms();
	pthread_mutex_unlock(&lock);
	*handle = (void *)&lock;
	return FT_OK;
}

int FT_Close(void *handle) { return FT_OK; }
int FT_SetRts(void *handle) { return FT_OK; }
int FT_ClrRts(void *handle) { return FT_OK; }
int FT_SetBaudRate(void *handle, unsigned int baud) { return FT_OK; }
int FT_SetDataCharacteristics(void *handle, unsigned char bits, unsigned char stop, unsigned char parity) { return FT_OK; }
int FT_SetFlowControl(void *handle, unsigned short flow, unsigned char xon, unsigned char xoff) { return FT_OK; }

/* Takes framed commands: 11 12, id, payload, 11 13, with 0x11 sent as 11 14. */
int FT_Write(void *handle, const unsigned char *buf, unsigned int n, unsigned int *written)
{
	unsigned char c[MAX_PAYLOAD];
	int len = -1;

	pthread_mutex_lock(&lock);
	for (unsigned int i = 0; i + 1 < n; i++) {
		if (buf[i] != 0x11) {
			if (len >= 0 && len < MAX_PAYLOAD)
				c[len++] = buf[i];
			continue;
		}
		i++;
		if (buf[i] == 0x12)
			len = 0;
		else if (buf[i] == 0x14 && len >= 0 && len < MAX_PAYLOAD)
			c[len++] = 0x11;
		else if (buf[i] == 0x13 && len > 0) {
			command(c, len);
			len = -1;
		}
	}
	pthread_mutex_unlock(&lock);
	*written = n;
	return FT_OK;
}

int FT_GetStatus(void *handle, unsigned int *rx, unsigned int *tx, unsigned int *events)
{
	pthread_mutex_lock(&lock);
	pump();
	*rx = (unsigned int)outlen;
	*tx = 0;
	*events = 0;
	pthread_mutex_unlock(&lock);
	return FT_OK;
}

int FT_Read(void *handle, unsigned char *buf, unsigned int n, unsigned int *read)
{
	pthread_mutex_lock(&lock);
	if (n > outlen)
		n = (unsigned int)outlen;
	memcpy(buf, out, n);
	memmove(out, out + n, outlen - n);
	outlen -= n;
	*read = n;
	pthread_mutex_unlock(&lock);
	return FT_OK;
}
