"""Stand-in for Mixcloud: a show's page (/USER/SHOW/) and a user's favorites page (/USER/favorites/),
each show on them given as a play button span of class m-play-info whose data- attributes carry the
show's id, address, title, owner, picture and stream address; and the media hosts (pictures on
thumbnailer.mixcloud.com, the shows' audio on stream*.mixcloud.com, m4a or mp3 as the catalog says)."""
import html
import re

import media
from media import CATALOG

HOSTS = ['mixcloud.com']

MC = CATALOG['mixcloud']
USERS = {u['username']: u for u in MC['users']}
SHOWS = {s['id']: s for s in MC['shows']}
CODECS = {'m4a': ['-c:a', 'aac', '-b:a', '64k'], 'mp3': ['-c:a', 'libmp3lame', '-b:a', '64k']}
TYPES = {'m4a': 'audio/mp4', 'mp3': 'audio/mpeg'}

for _s in MC['shows']:
    media.recipe('mc-%d.%s' % (_s['id'], _s['format']),
                 ['-f', 'lavfi', '-i', 'sine=frequency=%d:duration=%d' % (250 + _s['id'] % 100 * 60, _s['duration'])] + CODECS[_s['format']])
    media.recipe('mc-pic-%d.jpg' % _s['id'], ['-f', 'lavfi', '-i', 'color=c=0x%06x:s=300x300' % (_s['id'] * 2654435761 % 0xFFFFFF),
                                              '-frames:v', '1'])


def show_path(show):
    return '/%s/%s/' % (show['user'], show['slug'])


def play_info(show):
    """The play button of one show."""
    attributes = [('data-id', str(show['id'])), ('data-url', show_path(show)), ('data-title', show['title']),
                  ('data-owner', USERS[show['user']]['name']),
                  ('data-picture', 'http://thumbnailer.mixcloud.com/unsafe/300x300/extaudio/%d.jpg' % show['id']),
                  ('data-stream-url', 'http://stream%d.mixcloud.com/c/%s/64/%d.%s' % (show['id'] % 9 + 1, show['format'], show['id'], show['format']))]
    return '<span class="play-button m-play-info" %s></span>' % ' '.join('%s="%s"' % (k, html.escape(v)) for k, v in attributes)


def card(show):
    return ('<div class="card-elements-container">%s<h1 class="card-title"><a href="%s">%s</a></h1>'
            '<p class="card-owner">by %s</p></div>') % (play_info(show), show_path(show), html.escape(show['title']),
                                                        html.escape(USERS[show['user']]['name']))


def document(title, body):
    return ('<!DOCTYPE html><html lang="en"><head><meta charset="utf-8"><title>%s | Mixcloud</title></head>'
            '<body><div class="content">%s</div></body></html>') % (html.escape(title), body)


def handle(req):
    parts = [p for p in req.path.split('/') if p]
    if req.host in ('mixcloud.com', 'www.mixcloud.com') and len(parts) == 2 and parts[0] in USERS:
        user = USERS[parts[0]]
        if parts[1] == 'favorites':
            body = '<h1>%s</h1><h2>Favorites</h2>%s' % (html.escape(user['name']), ''.join(card(SHOWS[i]) for i in user['favorites']))
            req.send(200, document('%s\'s favorites' % user['name'], body), 'text/html; charset=utf-8')
            return
        for show in MC['shows']:
            if (show['user'], show['slug']) == tuple(parts):
                req.send(200, document('%s by %s' % (show['title'], user['name']), card(show)), 'text/html; charset=utf-8')
                return
        req.send(404, document('Page not found', '<h1>Sorry, that page doesn\'t exist</h1>'), 'text/html; charset=utf-8')
    elif req.host == 'thumbnailer.mixcloud.com' and re.match(r'^/unsafe/\d+x\d+/extaudio/(\d+)\.jpg$', req.path):
        show = SHOWS.get(int(re.match(r'^/unsafe/\d+x\d+/extaudio/(\d+)\.jpg$', req.path).group(1)))
        if show:
            req.send_file(media.path('mc-pic-%d.jpg' % show['id']), 'image/jpeg')
        else:
            req.not_found()
    elif re.match(r'^stream\d+\.mixcloud\.com$', req.host) and re.match(r'^/c/(\w+)/64/(\d+)\.(\w+)$', req.path):
        m = re.match(r'^/c/(\w+)/64/(\d+)\.(\w+)$', req.path)
        show = SHOWS.get(int(m.group(2)))
        if show and show['format'] == m.group(1) == m.group(3):
            req.send_file(media.path('mc-%d.%s' % (show['id'], show['format'])), TYPES[show['format']])
        else:
            req.not_found()
    else:
        req.send(404, document('Page not found', '<h1>Sorry, that page doesn\'t exist</h1>'), 'text/html; charset=utf-8')
