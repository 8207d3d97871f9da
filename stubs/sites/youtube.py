"""Stand-in for YouTube."""
from media import CATALOG

HOSTS = ['youtube.com', 'youtu.be', 'ytimg.com', 'googlevideo.com']


def handle(req):
    req.not_found()
