"""Stand-in for Mixcloud."""
from media import CATALOG

HOSTS = ['mixcloud.com']


def handle(req):
    req.not_found()
