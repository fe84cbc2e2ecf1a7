# Stand-in for the panel API: answers GET /api/panel on 127.0.0.1 from panel.json beside it.
"""Each event of the schedule gets timesRemaining, the seconds from now to its next daily clock
times; the rest of the data file is sent as it is.

Usage: python3 server.py [PORT]   (PORT 0 takes a free one; the address is printed on start)
"""
import datetime
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DATA_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "panel.json")
PATH = "/api/panel"


def seconds_until(clock, now):
    hour, minute = (int(part) for part in clock.split(":"))
    target = now.replace(hour=hour, minute=minute, second=0, microsecond=0)
    if target <= now:
        target += datetime.timedelta(days=1)
    return round((target - now).total_seconds())


def build_response(now):
    with open(DATA_FILE, encoding="utf-8") as f:
        data = json.load(f)
    events = []
    for entry in data.pop("schedule"):
        event = {key: value for key, value in entry.items() if key != "times"}
        event["timesRemaining"] = sorted(seconds_until(clock, now) for clock in entry["times"])
        events.append(event)
    data["events"] = events
    offset = now.astimezone().utcoffset()
    data["timezone"] = {
        "name": now.astimezone().tzname(),
        "nowLocal": now.isoformat(timespec="seconds"),
        "nowUtc": datetime.datetime.now(datetime.timezone.utc).isoformat(timespec="seconds"),
        "offsetSeconds": int(offset.total_seconds()),
        "offsetLabel": now.astimezone().strftime("UTC%z"),
    }
    return {"data": data}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split("?")[0] != PATH:
            self.send_error(404)
            return
        body = json.dumps(build_response(datetime.datetime.now())).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print(f"http://127.0.0.1:{server.server_port}{PATH}", flush=True)
    server.serve_forever()
