"""Media files for the stand-in sites, made with ffmpeg when the server starts and kept in
stubs/media/ (not tracked). Site modules ask for a file by a name and an ffmpeg recipe."""
import json
import os
import subprocess
import threading

HERE = os.path.dirname(os.path.abspath(__file__))
MEDIA = os.path.join(HERE, 'media')
CATALOG = json.load(open(os.path.join(HERE, 'catalog.json'), encoding='utf-8'))

_lock = threading.Lock()
_recipes = {}


def recipe(name, args):
    """Registers how a file is made: ffmpeg arguments between the inputs and the output."""
    _recipes[name] = args


def path(name):
    """The file's path, made now if it was not made yet."""
    p = os.path.join(MEDIA, name)
    with _lock:
        if not os.path.exists(p):
            os.makedirs(MEDIA, exist_ok=True)
            tmp = p + '.part' + os.path.splitext(name)[1]
            subprocess.run(['ffmpeg', '-y', '-loglevel', 'error'] + _recipes[name] + [tmp], check=True)
            os.replace(tmp, p)
    return p


def prepare():
    for name in list(_recipes):
        path(name)
