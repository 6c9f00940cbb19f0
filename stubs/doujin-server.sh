#!/bin/sh
# Stand-in for the doujin site: serves the .zip doujins of a folder (default: the current one)
# as a directory listing on 127.0.0.1:8000, the WebsiteLocation setting of src/App.config.
cd "${1:-.}" && exec python3 -m http.server 8000 --bind 127.0.0.1
