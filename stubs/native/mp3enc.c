/* Replacement for the native MP3 encoder mp3enc.dll (outside code that can't be had here):
 * exports the mp3EncDll* entry points of D2P/MP3.cs that the program calls, with the structs laid out as
 * MP3.cs marshals them, and encodes through Debian's libmp3lame. Handles are small integers. */
#include <stdlib.h>
#include <string.h>
#include <lame/lame.h>

typedef struct { unsigned sampleRate, numChannels, bitRate; } EncOutputFormat;
typedef struct { int ancMode; unsigned ancRate; } EncAncillary;
typedef struct
{
	int inputFormat, paddingMode;
	unsigned dualMono, stereo, allowIntensity, allowMidside, allowDownmix, writeCRCheck, vbrMode;
	unsigned privateBit, copyrightBit, originalBit;
	float maximumBandwidth;
	unsigned codecDelay, nFramesInMeta, cbMetaframeSize;
	EncAncillary ancillary;
} EncConfiguration;

typedef struct
{
	lame_global_flags *gf;
	unsigned channels;
	int ready, flushed;
	EncOutputFormat format;
	EncConfiguration config;
	unsigned char *out;	/* encoded bytes not yet handed out */
	int outSize, outPos, outLen;
} Encoder;

#define MAXENC 16
static Encoder enc[MAXENC + 1];

static Encoder *get(unsigned h)
{
	return (h >= 1 && h <= MAXENC && enc[h].gf) ? &enc[h] : NULL;
}

/* lame takes its parameters once, before the first frame */
static int ready(Encoder *e)
{
	if (!e->ready)
	{
		if (lame_init_params(e->gf) < 0)
			return 0;
		e->ready = 1;
		e->config.codecDelay = lame_get_encoder_delay(e->gf);
		e->format.sampleRate = lame_get_out_samplerate(e->gf);
		e->format.numChannels = lame_get_mode(e->gf) == MONO ? 1 : 2;
	}
	return 1;
}

unsigned mp3EncDllOpen(unsigned sampleRate, unsigned numChannels, int qualityMode)
{
	static const int quality[] = { 7, 5, 2 };	/* EEncQuality Fast, Medium, Highest */
	unsigned h;
	for (h = 1; h <= MAXENC && enc[h].gf; h++)
		;
	if (h > MAXENC || numChannels < 1 || numChannels > 2)
		return 0;
	Encoder *e = &enc[h];
	memset(e, 0, sizeof *e);
	if (!(e->gf = lame_init()))
		return 0;
	e->channels = numChannels;
	lame_set_in_samplerate(e->gf, sampleRate);
	lame_set_num_channels(e->gf, numChannels);
	lame_set_quality(e->gf, quality[qualityMode >= 0 && qualityMode <= 2 ? qualityMode : 0]);
	lame_set_bWriteVbrTag(e->gf, 0);	/* the output is written as a stream: no header to go back to */
	e->format.sampleRate = sampleRate;
	e->format.numChannels = numChannels;
	e->format.bitRate = 128000;
	e->config.stereo = e->config.allowIntensity = e->config.allowMidside = e->config.allowDownmix = 1;
	e->config.writeCRCheck = 1;
	return h;
}

int mp3EncDllClose(unsigned h)
{
	Encoder *e = get(h);
	if (!e)
		return -1;
	lame_close(e->gf);
	free(e->out);
	memset(e, 0, sizeof *e);
	return 0;
}

int mp3EncDllSetOutputFormat(unsigned h, const EncOutputFormat *f)
{
	Encoder *e = get(h);
	if (!e || !f)
		return -1;
	e->format.bitRate = f->bitRate;
	lame_set_brate(e->gf, f->bitRate / 1000);
	if (f->sampleRate)
		lame_set_out_samplerate(e->gf, f->sampleRate);
	return 0;
}

int mp3EncDllSetConfiguration(unsigned h, const EncConfiguration *c)
{
	Encoder *e = get(h);
	if (!e || !c)
		return -1;
	e->config = *c;
	if (c->vbrMode)
	{
		/* vbrMode 20..100: 100 is the best quality (lame 0), 20 the least (lame 8) */
		lame_set_VBR(e->gf, vbr_default);
		lame_set_VBR_quality(e->gf, (100 - (int)c->vbrMode) / 10.0f);
	}
	else
		lame_set_VBR(e->gf, vbr_off);
	if (e->channels == 2)
		lame_set_mode(e->gf, !c->stereo ? MONO : c->dualMono ? DUAL_CHANNEL : c->allowMidside ? JOINT_STEREO : STEREO);
	lame_set_error_protection(e->gf, c->writeCRCheck != 0);
	lame_set_extension(e->gf, c->privateBit != 0);
	lame_set_copyright(e->gf, c->copyrightBit != 0);
	lame_set_original(e->gf, c->originalBit != 0);
	if (c->maximumBandwidth > 0)
		lame_set_lowpassfreq(e->gf, (int)c->maximumBandwidth);
	if (!c->allowDownmix && !lame_get_out_samplerate(e->gf))
		lame_set_out_samplerate(e->gf, lame_get_in_samplerate(e->gf));
	return 0;
}

/* The caller's marshaller frees what these two return (CoTaskMemFree, which is free() under Mono). */
static void *copy(const void *p, size_t size)
{
	void *c = malloc(size);
	return c ? memcpy(c, p, size) : NULL;
}

EncConfiguration *mp3EncDllGetCurrentConfiguration(unsigned h)
{
	Encoder *e = get(h);
	return e && ready(e) ? copy(&e->config, sizeof e->config) : NULL;
}

EncOutputFormat *mp3EncDllGetFormat(unsigned h)
{
	Encoder *e = get(h);
	return e && ready(e) ? copy(&e->format, sizeof e->format) : NULL;
}

/* Takes all of the input (16-bit samples) when no encoded bytes are waiting, and hands out as many
 * encoded bytes as fit in the output buffer; the rest go out on the next calls. No input flushes. */
int mp3EncDllEncode(unsigned h, unsigned char *in, unsigned bytesIn, unsigned *consumed,
	unsigned char *outBuf, unsigned outBufSize, unsigned char *anc, unsigned *numAnc)
{
	Encoder *e = get(h);
	if (!e || !ready(e))
		return -1;
	*consumed = 0;
	if (numAnc)
		*numAnc = 0;
	if (e->outPos == e->outLen)
	{
		int samples = bytesIn / (2 * e->channels), got = 0;
		int need = samples + samples / 4 + 7200;
		if (need > e->outSize && !(e->out = realloc(e->out, e->outSize = need)))
			return -1;
		if (bytesIn)
		{
			short *pcm = (short *)in;
			got = e->channels == 2 ? lame_encode_buffer_interleaved(e->gf, pcm, samples, e->out, e->outSize)
				: lame_encode_buffer(e->gf, pcm, pcm, samples, e->out, e->outSize);
			*consumed = bytesIn;
		}
		else if (!e->flushed)
		{
			got = lame_encode_flush(e->gf, e->out, e->outSize);
			e->flushed = 1;
		}
		if (got < 0)
			return -1;
		e->outPos = 0;
		e->outLen = got;
	}
	int n = e->outLen - e->outPos;
	if (n > (int)outBufSize)
		n = outBufSize;
	memcpy(outBuf, e->out + e->outPos, n);
	e->outPos += n;
	return n;
}
