#!/usr/bin/env python3
"""Stand-in for the TTS HTTP service at GlobleManger.serverRa (a server that can't be had here).

Takes the POSTed SSML, speaks its text with espeak-ng (Mandarin voice cmn), encodes it with lame at
the sample rate, bitrate and channels that the request's "format" header names
(audio-24khz-48kbitrate-mono-mp3) and answers the MP3 bytes. Prints the voice name and text length
of each request. Usage: tts_server.py [port]  (listens on 127.0.0.1, port 3007 by default).
"""
import re
import subprocess
import sys
import tempfile
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            root = ET.fromstring(body.decode("utf-8"))
        except ET.ParseError as error:
            return self.answer(400, b"bad SSML: " + str(error).encode())
        voice = next((e.get("name") for e in root.iter() if e.tag.endswith("voice")), "")
        text = "".join(root.itertext()).strip()
        fmt = re.match(r"audio-(\d+)khz-(\d+)kbitrate-(mono|stereo)-mp3",
                       self.headers.get("format", "audio-24khz-48kbitrate-mono-mp3"))
        if not fmt:
            return self.answer(400, b"unknown format")
        print("voice=%s length=%d" % (voice, len(text)), flush=True)
        with tempfile.NamedTemporaryFile(suffix=".wav") as wav, tempfile.NamedTemporaryFile(suffix=".mp3") as mp3:
            subprocess.run(["espeak-ng", "-v", "cmn", "-w", wav.name, text], check=True)
            subprocess.run(["lame", "--quiet", "--resample", fmt.group(1), "-b", fmt.group(2),
                            "-m", "m" if fmt.group(3) == "mono" else "j", wav.name, mp3.name], check=True)
            self.answer(200, mp3.read(), "audio/mpeg")

    def answer(self, status, data, content_type="text/plain"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 3007
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
