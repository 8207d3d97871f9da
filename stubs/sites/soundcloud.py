"""Stand-in for SoundCloud: its web site and mobile site (which publish the client ids of the web
and the mobile app), its API (api.soundcloud.com: resolve, tracks, playlists, users and their
tracks, track streams, as JSON) and its media hosts (artwork images and mp3 streams on sndcdn.com).
The API refuses (401) every client id but the two the pages publish, which are derived from the
catalog. Private tracks are served with sharing "private" and no stream."""
import hashlib
import json
import re
import urllib.parse

import media
from media import CATALOG

HOSTS = ['soundcloud.com', 'sndcdn.com']

SC = CATALOG['soundcloud']
USERS = {u['permalink']: u for u in SC['users']}
USER_IDS = {u['id']: u for u in SC['users']}
TRACKS = {t['id']: t for t in SC['tracks']}
SETS = {s['id']: s for s in SC['sets']}


def client_id(app):
    """The client id an app of the catalog's SoundCloud publishes."""
    return hashlib.md5((app + ':' + ','.join(str(i) for i in sorted(TRACKS))).encode()).hexdigest()


for _t in SC['tracks']:
    media.recipe('sc-%d.mp3' % _t['id'], ['-f', 'lavfi', '-i', 'sine=frequency=%d:duration=%d' % (200 + _t['id'] % 100 * 40, _t['duration']),
                                          '-c:a', 'libmp3lame', '-b:a', '128k'])
    media.recipe('sc-art-%d.jpg' % _t['id'], ['-f', 'lavfi', '-i', 'color=c=0x%06x:s=100x100' % (_t['id'] * 2654435761 % 0xFFFFFF), '-frames:v', '1'])


def user_json(user):
    return {'kind': 'user', 'id': user['id'], 'permalink': user['permalink'], 'username': user['username'],
            'permalink_url': 'http://soundcloud.com/' + user['permalink'],
            'track_count': len(public_tracks(user))}


def public_tracks(user):
    return [t for t in SC['tracks'] if t['user'] == user['permalink'] and not t.get('private')]


def track_json(t):
    user = USERS[t['user']]
    private = bool(t.get('private'))
    return {'kind': 'track', 'id': t['id'], 'title': t['title'], 'permalink': t['permalink'],
            'permalink_url': 'http://soundcloud.com/%s/%s' % (user['permalink'], t['permalink']),
            'description': t['description'], 'duration': t['duration'] * 1000,
            'sharing': 'private' if private else 'public', 'streamable': not private,
            'artwork_url': 'http://i1.sndcdn.com/artworks-%d-large.jpg' % t['id'],
            'stream_url': None if private else 'http://api.soundcloud.com/tracks/%d/stream' % t['id'],
            'user': {'kind': 'user', 'id': user['id'], 'permalink': user['permalink'], 'username': user['username']}}


def set_json(s):
    user = USERS[s['user']]
    return {'kind': 'playlist', 'id': s['id'], 'title': s['title'], 'permalink': s['permalink'],
            'permalink_url': 'http://soundcloud.com/%s/sets/%s' % (user['permalink'], s['permalink']),
            'track_count': len(s['tracks']), 'tracks': [track_json(TRACKS[i]) for i in s['tracks']],
            'user': {'kind': 'user', 'id': user['id'], 'permalink': user['permalink'], 'username': user['username']}}


def resolve(url):
    """The API address of the page at url, or None."""
    parts = [p for p in urllib.parse.urlsplit(url if '//' in url else '//' + url).path.split('/') if p]
    if len(parts) == 1 and parts[0] in USERS:
        return '/users/%d' % USERS[parts[0]]['id']
    if len(parts) == 2:
        for t in SC['tracks']:
            if (t['user'], t['permalink']) == tuple(parts):
                return '/tracks/%d' % t['id']
    if len(parts) == 3 and parts[1] == 'sets':
        for s in SC['sets']:
            if (s['user'], s['permalink']) == (parts[0], parts[2]):
                return '/playlists/%d' % s['id']
    return None


def api(req):
    cid = req.query.get('client_id', '')
    if cid not in (client_id('web'), client_id('iphone')):
        req.send_json({'errors': [{'error_message': '401 - Unauthorized'}]}, 401)
        return
    path = re.sub(r'\.json$', '', req.path)
    m = re.match(r'^/(tracks|playlists|users)/(\d+)(/stream|/tracks)?$', path)
    if path == '/resolve':
        target = resolve(req.query.get('url', ''))
        if target is None:
            req.send_json({'errors': [{'error_message': '404 - Not Found'}]}, 404)
        else:
            req.send(302, '', headers={'Location': 'http://api.soundcloud.com%s?client_id=%s' % (target, cid)})
    elif m and m.group(1) == 'tracks' and int(m.group(2)) in TRACKS:
        t = TRACKS[int(m.group(2))]
        if not m.group(3):
            req.send_json(track_json(t))
        elif m.group(3) == '/stream' and not t.get('private'):
            media_id = hashlib.md5(('stream:%d' % t['id']).encode()).hexdigest()[:12]
            req.send(302, '', headers={'Location': 'http://cf-media.sndcdn.com/%s-%d.128.mp3' % (media_id, t['id'])})
        else:
            req.send_json({'errors': [{'error_message': '404 - Not Found'}]}, 404)
    elif m and m.group(1) == 'playlists' and not m.group(3) and int(m.group(2)) in SETS:
        req.send_json(set_json(SETS[int(m.group(2))]))
    elif m and m.group(1) == 'users' and m.group(3) != '/stream' and int(m.group(2)) in USER_IDS:
        user = USER_IDS[int(m.group(2))]
        if not m.group(3):
            req.send_json(user_json(user))
        else:
            offset = int(req.query.get('offset', 0))
            limit = int(req.query.get('limit', 50))
            req.send_json([track_json(t) for t in public_tracks(user)[offset:offset + limit]])
    else:
        req.send_json({'errors': [{'error_message': '404 - Not Found'}]}, 404)


def handle(req):
    if req.host == 'api.soundcloud.com':
        api(req)
    elif req.host in ('soundcloud.com', 'www.soundcloud.com') and req.path == '/':
        # The web app's script, not the page, holds its client id.
        scripts = ''.join('<script crossorigin src="http://a-v2.sndcdn.com/assets/%s-%s.js"></script>'
                          % (name, client_id(name)[:8]) for name in ('vendor', 'app'))
        req.send(200, '<!DOCTYPE html><html><head><title>SoundCloud - Hear the world\'s sounds</title></head>'
                      '<body><div id="app"></div>%s</body></html>' % scripts, 'text/html; charset=utf-8')
    elif req.host == 'a-v2.sndcdn.com' and re.match(r'^/assets/(vendor|app)-\w+\.js$', req.path):
        body = '!function(e){var t={};e.exports=t}({});'
        if req.path.startswith('/assets/app-'):
            body += 'var n={env:"production",client_id:"%s",api_host:"api.soundcloud.com"};' % client_id('web')
        req.send(200, body, 'application/javascript')
    elif req.host == 'm.soundcloud.com' and req.path == '/':
        config = {'client_id': client_id('iphone'), 'api_host': 'api.soundcloud.com'}
        req.send(200, '<!DOCTYPE html><html><head><title>SoundCloud</title><script>window.__sc_config = %s;</script></head>'
                      '<body><div id="app"></div></body></html>' % json.dumps(config, separators=(',', ':')), 'text/html; charset=utf-8')
    elif req.host == 'cf-media.sndcdn.com' and re.match(r'^/\w+-(\d+)\.128\.mp3$', req.path):
        track = int(re.match(r'^/\w+-(\d+)\.128\.mp3$', req.path).group(1))
        if track in TRACKS and not TRACKS[track].get('private'):
            req.send_file(media.path('sc-%d.mp3' % track), 'audio/mpeg')
        else:
            req.not_found()
    elif req.host == 'i1.sndcdn.com' and re.match(r'^/artworks-(\d+)-\w+\.jpg$', req.path):
        track = int(re.match(r'^/artworks-(\d+)-\w+\.jpg$', req.path).group(1))
        if track in TRACKS:
            req.send_file(media.path('sc-art-%d.jpg' % track), 'image/jpeg')
        else:
            req.not_found()
    else:
        req.not_found()
