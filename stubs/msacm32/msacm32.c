/*
 * Stand-in for msacm32, Windows' audio codec manager, which Linux lacks: only the ACM calls that
 * NAudio 1.10 makes to turn MP3 into 16-bit PCM (Mp3FileReader), decoding with Debian's libmpg123.
 * Its structs are laid out as NAudio marshals them. Build: gcc -shared -fPIC msacm32.c -lmpg123
 * -o libMsacm32.so; Mono finds it beside NAudio.dll or on LD_LIBRARY_PATH.
 */
#include <stdint.h>
#include <stdlib.h>
#include <mpg123.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_ERROR 1
#define ACMERR_NOTPOSSIBLE 512
#define WAVE_FORMAT_PCM 1
#define ACMSTREAMHEADER_STATUSF_DONE 0x00010000
#define ACMSTREAMHEADER_STATUSF_PREPARED 0x00020000
#define ACM_STREAMCONVERTF_START 0x00000010
#define ACM_STREAMSIZEF_DESTINATION 0x00000001

#pragma pack(push, 2)
typedef struct {
    uint16_t wFormatTag;
    uint16_t nChannels;
    uint32_t nSamplesPerSec;
    uint32_t nAvgBytesPerSec;
    uint16_t nBlockAlign;
    uint16_t wBitsPerSample;
    uint16_t cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct {
    int32_t cbStruct;
    uint32_t fdwStatus;
    intptr_t dwUser;
    unsigned char *pbSrc;
    int32_t cbSrcLength;
    int32_t cbSrcLengthUsed;
    intptr_t dwSrcUser;
    unsigned char *pbDst;
    int32_t cbDstLength;
    int32_t cbDstLengthUsed;
    intptr_t dwDstUser;
} ACMSTREAMHEADER;

typedef struct {
    mpg123_handle *decoder;
    long rate;
    int channels;
    uint32_t sourceBytesPerSecond;
} Stream;

static int open_decoder(Stream *stream)
{
    if (stream->decoder)
        mpg123_delete(stream->decoder);
    stream->decoder = mpg123_new(NULL, NULL);
    if (!stream->decoder)
        return MMSYSERR_ERROR;
    mpg123_param(stream->decoder, MPG123_ADD_FLAGS, MPG123_QUIET, 0);
    mpg123_format_none(stream->decoder);
    mpg123_format(stream->decoder, stream->rate, stream->channels, MPG123_ENC_SIGNED_16);
    return mpg123_open_feed(stream->decoder) == MPG123_OK ? MMSYSERR_NOERROR : MMSYSERR_ERROR;
}

int acmFormatSuggest(void *driver, WAVEFORMATEX *source, WAVEFORMATEX *dest, int32_t destSize, uint32_t flags)
{
    if (destSize < (int32_t)sizeof(WAVEFORMATEX) - 2)
        return ACMERR_NOTPOSSIBLE;
    dest->wFormatTag = WAVE_FORMAT_PCM;
    dest->nChannels = source->nChannels;
    dest->nSamplesPerSec = source->nSamplesPerSec;
    dest->wBitsPerSample = 16;
    dest->nBlockAlign = dest->nChannels * 2;
    dest->nAvgBytesPerSec = dest->nSamplesPerSec * dest->nBlockAlign;
    if (destSize >= (int32_t)sizeof(WAVEFORMATEX))
        dest->cbSize = 0;
    return MMSYSERR_NOERROR;
}

int acmStreamOpen(void **handle, void *driver, WAVEFORMATEX *source, WAVEFORMATEX *dest, void *filter,
                  intptr_t callback, intptr_t instance, uint32_t flags)
{
    if (dest->wFormatTag != WAVE_FORMAT_PCM || dest->wBitsPerSample != 16
        || dest->nSamplesPerSec != source->nSamplesPerSec || dest->nChannels != source->nChannels)
        return ACMERR_NOTPOSSIBLE;
    mpg123_init();
    Stream *stream = calloc(1, sizeof(Stream));
    stream->rate = source->nSamplesPerSec;
    stream->channels = source->nChannels;
    stream->sourceBytesPerSecond = source->nAvgBytesPerSec ? source->nAvgBytesPerSec : 1000;
    if (open_decoder(stream) != MMSYSERR_NOERROR) {
        free(stream);
        return MMSYSERR_ERROR;
    }
    *handle = stream;
    return MMSYSERR_NOERROR;
}

/* PCM room for a source size, with a margin for bitrates below the first frame's (VBR). */
int acmStreamSize(void *handle, int32_t inputSize, int32_t *outputSize, uint32_t flags)
{
    Stream *stream = handle;
    double pcmPerSource = (double)stream->rate * stream->channels * 2 / stream->sourceBytesPerSecond;
    if (flags & ACM_STREAMSIZEF_DESTINATION)
        *outputSize = (int32_t)(inputSize / pcmPerSource);
    else
        *outputSize = (int32_t)(inputSize * pcmPerSource * 2) + 1152 * 4 * 2;
    return MMSYSERR_NOERROR;
}

int acmStreamPrepareHeader(void *handle, ACMSTREAMHEADER *header, uint32_t flags)
{
    header->fdwStatus |= ACMSTREAMHEADER_STATUSF_PREPARED;
    return MMSYSERR_NOERROR;
}

int acmStreamUnprepareHeader(void *handle, ACMSTREAMHEADER *header, uint32_t flags)
{
    header->fdwStatus &= ~ACMSTREAMHEADER_STATUSF_PREPARED;
    return MMSYSERR_NOERROR;
}

/* Feeds all the source bytes and hands out as much PCM as is decoded and fits; the rest waits. */
int acmStreamConvert(void *handle, ACMSTREAMHEADER *header, uint32_t flags)
{
    Stream *stream = handle;
    if ((flags & ACM_STREAMCONVERTF_START) && open_decoder(stream) != MMSYSERR_NOERROR)
        return MMSYSERR_ERROR;
    header->fdwStatus &= ~ACMSTREAMHEADER_STATUSF_DONE;
    if (header->cbSrcLength > 0 && mpg123_feed(stream->decoder, header->pbSrc, header->cbSrcLength) != MPG123_OK)
        return MMSYSERR_ERROR;
    header->cbSrcLengthUsed = header->cbSrcLength;
    size_t total = 0;
    while (total < (size_t)header->cbDstLength) {
        size_t done = 0;
        int result = mpg123_read(stream->decoder, header->pbDst + total, header->cbDstLength - total, &done);
        total += done;
        if (result == MPG123_NEW_FORMAT || (result == MPG123_OK && done > 0))
            continue;
        break;
    }
    header->cbDstLengthUsed = (int32_t)total;
    header->fdwStatus |= ACMSTREAMHEADER_STATUSF_DONE;
    return MMSYSERR_NOERROR;
}

int acmStreamReset(void *handle, uint32_t flags)
{
    return open_decoder(handle);
}

int acmStreamClose(void *handle, uint32_t flags)
{
    Stream *stream = handle;
    mpg123_delete(stream->decoder);
    free(stream);
    return MMSYSERR_NOERROR;
}
