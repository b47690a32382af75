# Stand-in for the advertising banner web API (a Zoho Creator publish API) that 007_DiskMonitor
# asks for its banner list: it answers every report request with an empty banner list, so the
# program keeps its bundled (blank) banner. Each request line is printed to stdout.
# Start: python3 stubs/AdBanner/ad_banner_server.py PORT   (007's App.config setting CreatorServer)
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        print("GET " + self.path, flush=True)
        if self.path.startswith("/publishapi/"):
            body = json.dumps({"code": 3000, "data": []}).encode()
            self.send_response(200)
            self.send_header("Content-Type", "application/json")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)
        else:
            self.send_error(404)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
