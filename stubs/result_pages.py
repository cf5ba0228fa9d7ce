#!/usr/bin/env python3
"""Stand-in for the official D3 and P3 result pages, on 127.0.0.1.

Serves /d3 and /p3, in the layouts that ClsHtmlRead reads, for the draws it is given when started:
    python3 stubs/result_pages.py PORT [--d3 PERIOD:ABC] [--p3 PERIOD:ABC]
e.g. python3 stubs/result_pages.py 8093 --d3 2026001:123 --p3 2026001:456
A game without a draw answers 404.
"""
import argparse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def d3_page(period, digits):
    # The draw sits in the first div with a class="L" child: the selected option of #issue is the
    # period, items 1 to 3 of the div's second list are the digits.
    return f"""<html><head><title>3D</title></head><body>
<div class="kj">
  <div class="L"><select id="issue"><option value="{period}" selected="selected">{period}</option></select></div>
  <ul><li>3D</li></ul>
  <ul><li>开奖号码</li><li>{digits[0]}</li><li>{digits[1]}</li><li>{digits[2]}</li></ul>
</div>
</body></html>"""


def p3_page(period, digits):
    # The first table: its fifth row's second cell is the period; its second nested table holds
    # the digits in cells 0, 2 and 4.
    return f"""<html><head><title>P3</title></head><body>
<table>
  <tr><td>排列三</td></tr>
  <tr><td>开奖公告</td></tr>
  <tr><td>游戏</td><td>排列三</td></tr>
  <tr><td>状态</td><td>已开奖</td></tr>
  <tr><td>期号</td><td>{period}</td></tr>
  <tr><td><table><tr><td>开奖号码</td></tr></table></td></tr>
  <tr><td><table><tr><td>{digits[0]}</td><td>|</td><td>{digits[1]}</td><td>|</td><td>{digits[2]}</td></tr></table></td></tr>
</table>
</body></html>"""


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("port", type=int)
    parser.add_argument("--d3")
    parser.add_argument("--p3")
    args = parser.parse_args()
    pages = {}
    for path, draw, page in (("/d3", args.d3, d3_page), ("/p3", args.p3, p3_page)):
        if draw:
            period, digits = draw.split(":")
            pages[path] = page(period, digits).encode("utf-8")

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            body = pages.get(self.path)
            self.send_response(200 if body else 404)
            self.send_header("Content-Type", "text/html; charset=utf-8")
            self.send_header("Content-Length", str(len(body or b"")))
            self.end_headers()
            self.wfile.write(body or b"")

        def log_message(self, *args):
            pass

    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
