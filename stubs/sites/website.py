"""Stand-in for the program's own website (Statics.WebsiteURL)."""
from media import CATALOG

HOSTS = ['reports.example', 'www.google.com']


def handle(req):
    req.not_found()
