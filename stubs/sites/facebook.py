"""Stand-in for Facebook."""
from media import CATALOG

HOSTS = ['facebook.com', 'fbcdn.net']


def handle(req):
    req.not_found()
