"""Stand-in for SoundCloud."""
from media import CATALOG

HOSTS = ['soundcloud.com', 'sndcdn.com']


def handle(req):
    req.not_found()
