"""Stand-in for the program's own website (Statics.WebsiteURL): news.txt for the news ticker,
version.txt for the update check, report.php for error reports; and for www.google.com, the page
HttpProvider.HasInternetConnection opens to see whether there is a connection.

The newest version comes from the catalog, or from STUB_NEWEST_VERSION when the server starts
(e.g. STUB_NEWEST_VERSION=9.0.0 to be offered an update). Reports are stored one file each in
stubs/data/reports/.
"""
import os
import threading
import time

from media import CATALOG

HOSTS = ['reports.example', 'www.google.com']

SITE = CATALOG['website']
NEWEST = os.environ.get('STUB_NEWEST_VERSION') or SITE['version']
REPORTS = os.path.join(os.path.dirname(os.path.dirname(os.path.abspath(__file__))), 'data', 'reports')

_lock = threading.Lock()


def handle(req):
    if req.host == 'www.google.com':
        req.send(200, '<html><head><title>Google</title></head><body>%s%s</body></html>' % (req.host, req.path),
                 'text/html; charset=utf-8')
    elif req.path == '/news.txt':
        # One news line per line (VNewsPanel.DeserializeList).
        req.send(200, '\r\n'.join(SITE['news']) + '\r\n')
    elif req.path == '/version.txt':
        # First line the newest version, second line the address to download it from (Updater).
        req.send(200, NEWEST + '\r\n' + SITE['download'].format(version=NEWEST) + '\r\n')
    elif req.path == '/report.php' and req.method == 'POST':
        report(req)
    else:
        req.not_found()


def report(req):
    """Stores the posted message, version and report; answers "I" (invalid) when one is missing
    or empty, which Reporter.WC_UploadValuesCompleted takes for a failed report."""
    if not all(req.form.get(k) for k in ('message', 'report', 'version')):
        req.send(200, 'I')
        return
    os.makedirs(REPORTS, exist_ok=True)
    with _lock:
        stamp = time.strftime('%Y%m%d-%H%M%S')
        n = len([f for f in os.listdir(REPORTS) if f.startswith(stamp)])
        name = '%s-%d.txt' % (stamp, n)
        with open(os.path.join(REPORTS, name), 'w', encoding='utf-8') as f:
            f.write('version: %s\nmessage: %s\n\n%s\n' % (req.form['version'], req.form['message'], req.form['report']))
    req.send(200, 'OK ' + name)
