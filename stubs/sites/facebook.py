"""Stand-in for Facebook as a visitor who is not logged in sees it: pages (owner pages listing their
posts), video pages (/PAGE/videos/ID, /PAGE/videos/vb.PAGEID/ID, /video.php?v=ID) whose script
holds the owner and the video sources (hd_src, sd_src) the way Facebook's video player config
served them, post pages (/PAGE/posts/ID; a video address of a post without video redirects there),
and the media hosts (thumbnails on scontent.xx.fbcdn.net, mp4 files on video.xx.fbcdn.net).
A private or unknown item gets Facebook's "content isn't available" page, which names no owner."""
import html
import json
import re

import media
from media import CATALOG

HOSTS = ['facebook.com', 'fbcdn.net']

FB = CATALOG['facebook']
PAGES = {p['username']: p for p in FB['pages']}
POSTS = {p['id']: p for p in FB['posts']}
SIZES = {'hd': '1280x720', 'sd': '640x360'}

for _p in FB['posts']:
    if _p['kind'] == 'video' and not _p.get('private'):
        for _q in ('hd', 'sd') if _p['hd'] else ('sd',):
            media.recipe('fb-%s-%s.mp4' % (_p['id'], _q),
                         ['-f', 'lavfi', '-i', 'testsrc=size=%s:rate=25:duration=%d' % (SIZES[_q], _p['duration']),
                          '-f', 'lavfi', '-i', 'sine=frequency=%d:duration=%d' % (300 + int(_p['id']) % 100 * 50, _p['duration']),
                          '-c:v', 'libx264', '-preset', 'ultrafast', '-pix_fmt', 'yuv420p', '-c:a', 'aac', '-shortest',
                          '-movflags', '+faststart'])
        media.recipe('fb-thumb-%s.jpg' % _p['id'], ['-f', 'lavfi', '-i', 'color=c=0x%06x:s=320x180' % (int(_p['id']) * 2654435761 % 0xFFFFFF),
                                                   '-frames:v', '1'])


def page_url(page):
    return 'http://www.facebook.com/' + page['username']


def post_url(post):
    return page_url(PAGES[post['page']]) + ('/videos/%s/' if post['kind'] == 'video' else '/posts/%s') % post['id']


def js(obj):
    """JSON as Facebook writes it into its pages' scripts, slashes escaped."""
    return json.dumps(obj, separators=(',', ':')).replace('/', '\\/')


def document(title, head, body):
    return ('<!DOCTYPE html><html lang="en" id="facebook"><head><meta charset="utf-8" /><title>%s</title>%s</head>'
            '<body class="UIPage_LoggedOut"><div id="globalContainer">%s</div></body></html>') % (html.escape(title), head, body)


def meta(prop, content):
    return '<meta property="%s" content="%s" />' % (prop, html.escape(content))


def unavailable():
    return document('Facebook', '', '<div class="uiInterstitial"><h2>This content isn\'t available right now</h2>'
                    '<p>When this happens, it\'s usually because the owner only shared it with a small group of people, '
                    'changed who can see it or it\'s been deleted.</p></div>'
                    '<form id="login_form" action="https://www.facebook.com/login.php" method="post">'
                    '<input type="email" name="email" /><input type="password" name="pass" /></form>')


def owner_link(page):
    return '<h5><a class="profileLink" href="%s">%s</a></h5>' % (page_url(page), html.escape(page['name']))


def video_page(post):
    page = PAGES[post['page']]
    data = {'video_id': post['id'], 'is_hds': False,
            'hd_src': 'http://video.xx.fbcdn.net/hvideo-xpa1/v/%s_hd.mp4' % post['id'] if post['hd'] else None,
            'sd_src': 'http://video.xx.fbcdn.net/hvideo-xpa1/v/%s_sd.mp4' % post['id']}
    config = {'videoData': [data], 'ownerName': page['name'], 'ownerid': page['id']}
    head = (meta('og:title', post['title']) + meta('og:type', 'video') + meta('og:url', post_url(post))
            + meta('og:image', 'http://scontent.xx.fbcdn.net/hvthumb-xfp1/v/%s_n.jpg' % post['id']))
    body = (owner_link(page) + '<div class="userContent"><p>%s</p></div><div id="video_player"></div>' % html.escape(post['title'])
            + '<script>require("InitialJSLoader").handleServerJS({"instances":[["VideoConfig",[],[%s]]]});</script>' % js(config))
    return document('%s | Facebook' % post['title'], head, body)


def post_page(post):
    page = PAGES[post['page']]
    config = {'postData': {'post_id': post['id'], 'ownerName': page['name'], 'ownerid': page['id']}}
    head = meta('og:title', post['title']) + meta('og:type', 'article') + meta('og:url', post_url(post))
    body = (owner_link(page) + '<div class="userContent"><p>%s</p></div>' % html.escape(post['title'])
            + '<script>require("InitialJSLoader").handleServerJS({"instances":[["PostConfig",[],[%s]]]});</script>' % js(config))
    return document('%s - %s | Facebook' % (page['name'], post['title']), head, body)


def owner_page(page):
    posts = ''.join('<li><a href="%s">%s</a></li>' % (post_url(p), html.escape(p['title']))
                    for p in FB['posts'] if p['page'] == page['username'] and not p.get('private'))
    return document('%s | Facebook' % page['name'], meta('og:title', page['name']) + meta('og:url', page_url(page)),
                    owner_link(page) + '<ul class="timeline">%s</ul>' % posts)


def show_post(req, post_id):
    post = POSTS.get(post_id)
    if post is None or post.get('private'):
        req.send(200, unavailable(), 'text/html; charset=utf-8')
    elif post['kind'] != 'video':
        req.send(302, '', headers={'Location': post_url(post)})
    else:
        req.send(200, video_page(post), 'text/html; charset=utf-8')


def handle(req):
    if req.host in ('facebook.com', 'www.facebook.com', 'm.facebook.com'):
        parts = [p for p in req.path.split('/') if p]
        if parts == ['video.php']:
            show_post(req, req.query.get('v', ''))
        elif len(parts) in (3, 4) and parts[1] == 'videos' and parts[0] in PAGES and re.match(r'^\d+$', parts[-1]):
            show_post(req, parts[-1])
        elif len(parts) == 3 and parts[1] == 'posts' and parts[0] in PAGES:
            post = POSTS.get(parts[2])
            if post is None or post.get('private') or post['kind'] != 'text':
                req.send(200, unavailable(), 'text/html; charset=utf-8')
            else:
                req.send(200, post_page(post), 'text/html; charset=utf-8')
        elif len(parts) == 1 and parts[0] in PAGES:
            req.send(200, owner_page(PAGES[parts[0]]), 'text/html; charset=utf-8')
        else:
            req.send(200, unavailable(), 'text/html; charset=utf-8')
    elif req.host == 'scontent.xx.fbcdn.net' and re.match(r'^/hvthumb-xfp1/v/(\d+)_n\.jpg$', req.path):
        post = POSTS.get(re.match(r'^/hvthumb-xfp1/v/(\d+)_n\.jpg$', req.path).group(1))
        if post and post['kind'] == 'video' and not post.get('private'):
            req.send_file(media.path('fb-thumb-%s.jpg' % post['id']), 'image/jpeg')
        else:
            req.not_found()
    elif req.host == 'video.xx.fbcdn.net' and re.match(r'^/hvideo-xpa1/v/(\d+)_(hd|sd)\.mp4$', req.path):
        m = re.match(r'^/hvideo-xpa1/v/(\d+)_(hd|sd)\.mp4$', req.path)
        post = POSTS.get(m.group(1))
        if post and post['kind'] == 'video' and not post.get('private') and (m.group(2) == 'sd' or post['hd']):
            req.send_file(media.path('fb-%s-%s.mp4' % (post['id'], m.group(2))), 'video/mp4')
        else:
            req.not_found()
    else:
        req.not_found()
