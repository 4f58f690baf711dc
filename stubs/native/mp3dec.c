/* Replacement for the native MP3 decoder mp3dec.dll (outside code that can't be had here):
 * exports the mp3dec2* entry points that D2P/MP3.cs declares, with the structs laid out as
 * MP3.cs marshals them, and decodes through Debian's libmpg123. A decoder context keeps its
 * decoder's number (a small integer) in lpClientData. */
#include <string.h>
#include <mpg123.h>

enum { OK = 0, ERR_OPENFAILED = 3, ERR_CONVERT = 6, ERR_WRONGSTRUCTSIZE = 10, ERR_NOTOPEN = 11 };

typedef struct
{
	int cbSize, nSrcBitrate, nSrcChannels, nSrcSFreq, nSrcBlockSize, nSrcFramesPerBlock;
	int nDstChannels, nDstSFreq, nDstBitsPerSample;
	unsigned lpClientData;
} Dec2Context;

typedef struct { int cbSize, cbLength, cbLengthUsed; unsigned char *buf; } Dec2Data;

#pragma pack(push, 1)
typedef struct
{
	unsigned short wFormatTag, nChannels;
	unsigned nSamplesPerSec, nAvgBytesPerSec;
	unsigned short nBlockAlign, wBitsPerSample, cbSize;
} WaveFormatEx;

typedef struct
{
	WaveFormatEx wfx;
	unsigned short wID;
	unsigned fdwFlags;
	unsigned short nBlockSize, nFramesPerBlock, nCodecDelay;
} MpegLayer3WaveFormat;
#pragma pack(pop)

#define MAXDEC 16
static mpg123_handle *dec[MAXDEC + 1];

static mpg123_handle *get(Dec2Context *c)
{
	return c->lpClientData >= 1 && c->lpClientData <= MAXDEC ? dec[c->lpClientData] : NULL;
}

static mpg123_handle *feeder(void)
{
	mpg123_handle *m;
	mpg123_init();
	if (!(m = mpg123_new(NULL, NULL)))
		return NULL;
	mpg123_param(m, MPG123_ADD_FLAGS, MPG123_QUIET, 0);
	if (mpg123_open_feed(m) != MPG123_OK)
	{
		mpg123_delete(m);
		return NULL;
	}
	return m;
}

unsigned mp3dec2GetVersion(void)
{
	return MPG123_API_VERSION;
}

/* Fills the format from the first frame header found in the buffer; returns its offset, or -1. */
int mp3dec2ScanBufferFormat(unsigned char *buf, int size, MpegLayer3WaveFormat *wf, int forceBlockSize)
{
	mpg123_handle *m = feeder();
	struct mpg123_frameinfo fi;
	unsigned char *audio;
	size_t bytes;
	off_t num;
	int found;
	if (!m)
		return -1;
	found = mpg123_feed(m, buf, size) == MPG123_OK
		&& mpg123_decode_frame(m, &num, &audio, &bytes) == MPG123_NEW_FORMAT
		&& mpg123_info(m, &fi) == MPG123_OK;
	off_t at = found ? mpg123_framepos(m) : -1;
	mpg123_delete(m);
	if (!found)
		return -1;
	memset(wf, 0, sizeof *wf);
	wf->wfx.wFormatTag = 0x55;	/* WAVE_FORMAT_MPEGLAYER3 */
	wf->wfx.nChannels = fi.mode == MPG123_M_MONO ? 1 : 2;
	wf->wfx.nSamplesPerSec = fi.rate;
	wf->wfx.nAvgBytesPerSec = (fi.vbr == MPG123_ABR ? fi.abr_rate : fi.bitrate) * 1000 / 8;
	wf->wfx.nBlockAlign = 1;
	wf->wfx.cbSize = sizeof *wf - sizeof wf->wfx;
	wf->wID = 1;	/* MPEGLAYER3_ID_MPEG */
	wf->nBlockSize = fi.framesize;
	wf->nFramesPerBlock = 1;
	return (int)at;
}

/* One decoded frame of MPEG-1 layer III (1152 samples) per conversion at most. */
int mp3dec2BufferSize(Dec2Context *c, Dec2Data *src, Dec2Data *dst, int srcBufferGiven)
{
	if (c->cbSize != sizeof *c)
		return ERR_WRONGSTRUCTSIZE;
	dst->cbLength = 1152 * c->nDstChannels * (c->nDstBitsPerSample / 8);
	dst->cbLengthUsed = 0;
	return OK;
}

int mp3dec2Open(Dec2Context *c, int query)
{
	unsigned i;
	if (c->cbSize != sizeof *c)
		return ERR_WRONGSTRUCTSIZE;
	for (i = 1; i <= MAXDEC && dec[i]; i++)
		;
	if (i > MAXDEC || !(dec[i] = feeder()))
		return ERR_OPENFAILED;
	mpg123_format_none(dec[i]);
	if (mpg123_format(dec[i], c->nDstSFreq, c->nDstChannels == 1 ? MPG123_MONO : MPG123_STEREO, MPG123_ENC_SIGNED_16) != MPG123_OK)
	{
		mpg123_delete(dec[i]);
		dec[i] = NULL;
		return ERR_OPENFAILED;
	}
	c->lpClientData = i;
	return OK;
}

int mp3dec2Close(Dec2Context *c)
{
	mpg123_handle *m = get(c);
	if (!m)
		return ERR_NOTOPEN;
	mpg123_delete(m);
	dec[c->lpClientData] = NULL;
	c->lpClientData = 0;
	return OK;
}

/* Fills the destination with decoded samples; the source is taken (all of it) only when the
 * decoder has run out of data, so what it doesn't take yet is offered again on the next call. */
int mp3dec2Convert(Dec2Context *c, Dec2Data *src, Dec2Data *dst)
{
	mpg123_handle *m = get(c);
	size_t done;
	int r;
	if (!m)
		return ERR_NOTOPEN;
	src->cbLengthUsed = dst->cbLengthUsed = 0;
	while (dst->cbLengthUsed < dst->cbLength)
	{
		r = mpg123_read(m, dst->buf + dst->cbLengthUsed, dst->cbLength - dst->cbLengthUsed, &done);
		dst->cbLengthUsed += done;
		if (r == MPG123_NEED_MORE)
		{
			if (src->cbLengthUsed == src->cbLength)
				break;
			if (mpg123_feed(m, src->buf, src->cbLength) != MPG123_OK)
				return ERR_CONVERT;
			src->cbLengthUsed = src->cbLength;
		}
		else if (r != MPG123_OK && r != MPG123_NEW_FORMAT)
			return r == MPG123_DONE ? OK : ERR_CONVERT;
	}
	return OK;
}
