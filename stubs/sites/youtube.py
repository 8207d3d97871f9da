"""Stand-in for YouTube: get_video_info (the video's fields and its stream maps), the watch page
(description), the playlist page (its video ids), thumbnails on i.ytimg.com and the streams on
googlevideo.com (HEAD and byte ranges), and live broadcasts (HLS playlists and their parts).
Everything is computed from the "youtube" section of catalog.json; the streams are files made with
ffmpeg when the server starts."""
import html
import os
import threading
import time
import urllib.parse
import zlib

import media
from media import CATALOG

HOSTS = ['youtube.com', 'ytimg.com', 'googlevideo.com']

SECTION = CATALOG['youtube']
VIDEOS = {v['id']: v for v in SECTION['videos']}
PLAYLISTS = {p['id']: p for p in SECTION['playlists']}
STREAM_HOST = 'http://r1---sn-stand-in.googlevideo.com'

SECONDS = 5
SOUND = ['-f', 'lavfi', '-i', 'sine=frequency=440:duration=%d' % SECONDS]
H264 = ['-c:v', 'libx264', '-preset', 'ultrafast', '-pix_fmt', 'yuv420p']


def picture(size, noise=''):
    return ['-f', 'lavfi', '-i', 'testsrc2=size=%s:rate=25:duration=%d%s' % (size, SECONDS, noise)]


# itag: file, mime type with codecs, what the map says of it, ffmpeg recipe. The 720p stream is
# noisy so that it is larger than one 5 MB chunk of the program's downloader.
FORMATS = {
    22: ('yt22.mp4', 'video/mp4; codecs="avc1.64001F, mp4a.40.2"', {'quality': 'hd720'},
         picture('1280x720', ',noise=alls=40:allf=t') + SOUND + H264 + ['-b:v', '9M', '-c:a', 'aac', '-shortest']),
    18: ('yt18.mp4', 'video/mp4; codecs="avc1.42001E, mp4a.40.2"', {'quality': 'medium'},
         picture('640x360') + SOUND + H264 + ['-c:a', 'aac', '-b:a', '96k', '-shortest']),
    43: ('yt43.webm', 'video/webm; codecs="vp8.0, vorbis"', {'quality': 'medium'},
         picture('640x360') + SOUND + ['-c:v', 'libvpx', '-deadline', 'realtime', '-cpu-used', '8', '-c:a', 'libvorbis', '-shortest']),
    136: ('yt136.mp4', 'video/mp4; codecs="avc1.4d401f"', {'size': '1280x720', 'fps': '25'},
          picture('1280x720') + H264),
    134: ('yt134.mp4', 'video/mp4; codecs="avc1.4d401e"', {'size': '640x360', 'fps': '25'},
          picture('640x360') + H264),
    140: ('yt140.m4a', 'audio/mp4; codecs="mp4a.40.2"', {'bitrate': '128000'},
          SOUND + ['-c:a', 'aac', '-b:a', '128k']),
}
ADAPTIVE = {136, 134, 140}

for _itag, (_name, _mime, _fields, _args) in FORMATS.items():
    media.recipe(_name, _args)


def _thumb(name, color):
    media.recipe(name, ['-f', 'lavfi', '-i', 'color=c=0x%06x:size=320x180:duration=1' % color, '-frames:v', '1'])


# A thumbnail of each video's own colour; i.ytimg.com answers an unknown one with a grey
# placeholder image and status 404.
for _id in VIDEOS:
    _thumb('ytthumb_%s.jpg' % _id, zlib.crc32(_id.encode()) & 0xffffff)
_thumb('ytthumb_none.jpg', 0x808080)


def _stream_url(video, itag):
    name = FORMATS[itag][0]
    query = {'id': video['id'], 'itag': itag, 'mime': FORMATS[itag][1].split(';')[0],
             'clen': os.path.getsize(media.path(name))}
    return STREAM_HOST + '/videoplayback?' + urllib.parse.urlencode(query)


def _stream_entry(video, itag):
    """One entry of a stream map. An itag the server has no media for is listed without an
    address, as the site listed streams it would not hand out."""
    entry = {'itag': itag}
    if itag in FORMATS:
        name, mime, fields, _ = FORMATS[itag]
        entry.update({'url': _stream_url(video, itag), 'type': mime})
        entry.update(fields)
        if itag in ADAPTIVE:
            size = os.path.getsize(media.path(name))
            entry['clen'] = size
            entry.setdefault('bitrate', size * 8 // SECONDS)
    else:
        entry['type'] = 'video/mp4'
    return urllib.parse.urlencode(entry)


def video_info(req):
    video = VIDEOS.get(req.query.get('video_id', ''))
    if video is None or video.get('removed'):
        fields = {'status': 'fail', 'errorcode': '100',
                  'reason': 'This video has been removed by the user.' if video else 'This video does not exist.'}
    elif video.get('private'):
        fields = {'status': 'fail', 'errorcode': '150', 'reason': 'This video is private.'}
    else:
        formats = video.get('formats', [])
        fields = {
            'status': 'ok', 'video_id': video['id'], 'title': video['title'], 'author': video['author'],
            'length_seconds': video['duration'],
            'thumbnail_url': 'http://i.ytimg.com/vi/%s/default.jpg' % video['id'],
            'url_encoded_fmt_stream_map': ','.join(_stream_entry(video, i) for i in formats if i not in ADAPTIVE),
            'adaptive_fmts': ','.join(_stream_entry(video, i) for i in formats if i in ADAPTIVE),
        }
        fields.update(live_fields(video))
    req.send(200, urllib.parse.urlencode(fields), 'application/x-www-form-urlencoded')


def watch_page(req):
    video = VIDEOS.get(req.query.get('v', ''))
    if video is None or video.get('removed') or video.get('private'):
        req.send(200, '<html><head><title>YouTube</title></head><body><div id="unavailable-message">'
                 'This video is unavailable.</div></body></html>', 'text/html; charset=utf-8')
        return
    description = '<br />'.join(html.escape(line) for line in video.get('description', '').split('\n'))
    req.send(200, '<html><head><title>%s - YouTube</title></head><body>'
             '<h1 class="watch-title-container"><span id="eow-title" class="watch-title">%s</span></h1>'
             '<div class="yt-user-info"><a href="/channel/%s">%s</a></div>'
             '<div id="watch-description-text"><p id="eow-description" >%s</p></div></body></html>'
             % (html.escape(video['title']), html.escape(video['title']), html.escape(video['author']),
                html.escape(video['author']), description), 'text/html; charset=utf-8')


def playlist_page(req):
    playlist = PLAYLISTS.get(req.query.get('list', ''))
    if playlist is None:
        req.send(404, '<html><body>This playlist does not exist.</body></html>', 'text/html; charset=utf-8')
        return
    rows = []
    for n, vid in enumerate(playlist['videos'], 1):
        video = VIDEOS[vid]
        rows.append('<tr class="pl-video yt-uix-tile " data-video-id="%s" data-title="%s">'
                    '<td class="pl-video-index">%d</td><td class="pl-video-title"><a href="/watch?v=%s&amp;list=%s&amp;index=%d">%s</a>'
                    '<div class="pl-video-owner">by %s</div></td></tr>'
                    % (vid, html.escape(video['title']), n, vid, playlist['id'], n,
                       html.escape(video['title']), html.escape(video['author'])))
    req.send(200, '<html><head><title>%s - YouTube</title></head><body><h1 class="pl-header-title">%s</h1>'
             '<table id="pl-video-table">%s</table></body></html>'
             % (html.escape(playlist['title']), html.escape(playlist['title']), ''.join(rows)),
             'text/html; charset=utf-8')


def thumbnail(req):
    parts = req.path.strip('/').split('/')
    if len(parts) == 3 and parts[0] == 'vi' and parts[1] in VIDEOS:
        req.send_file(media.path('ytthumb_%s.jpg' % parts[1]), 'image/jpeg')
    else:
        with open(media.path('ytthumb_none.jpg'), 'rb') as f:
            req.send(404, f.read(), 'image/jpeg')


def stream(req):
    video = VIDEOS.get(req.query.get('id', ''))
    itag = int(req.query.get('itag', '0') or 0)
    if req.path != '/videoplayback' or video is None or itag not in video.get('formats', []) or itag not in FORMATS:
        req.send(403, '')
        return
    req.send_file(media.path(FORMATS[itag][0]), FORMATS[itag][1].split(';')[0])


# Live broadcasts. A "live" video broadcasts for its catalog "live_seconds" from the first request
# for it: meanwhile its get_video_info says live_playback=1 and names an HLS master playlist
# (hlsvp) of two variants, and each variant's media playlist gains a 2-second MPEG-TS part every
# 2 seconds, listing the last five. When the time is up the playlists end (#EXT-X-ENDLIST) and
# get_video_info says no more that it is live. A get_video_info starts the broadcast again when
# no playlist or part of it was asked for in the last LIVE_REST seconds (nobody records it: a new
# paste, the next test); a recorder asks for the information right after reading the playlist,
# so it keeps seeing the broadcast and its end.
LIVE_HOST = 'http://manifest.googlevideo.com'
PART_SECONDS = 2
LISTED_PARTS = 5
LIVE_REST = 4
# itag: picture size, CODECS, audio bitrate in kbit/s, as YouTube's live variants had them.
LIVE_FORMATS = {
    93: ('640x360', 'avc1.4d401e,mp4a.40.2', 128),
    92: ('426x240', 'avc1.4d4015,mp4a.40.2', 48),
}
LIVE_VIDEOS = {v['id']: v for v in SECTION['videos'] if v.get('kind') == 'live'}
_broadcasts = {}
_broadcasts_lock = threading.Lock()


def _part_name(itag, n):
    return 'ytlive%d_%03d.ts' % (itag, n)


# Part n of a variant: its own two seconds, its timestamps following part n - 1.
for _itag, (_size, _codecs, _kbps) in LIVE_FORMATS.items():
    for _n in range(max([v['live_seconds'] for v in LIVE_VIDEOS.values()] or [0]) // PART_SECONDS):
        media.recipe(_part_name(_itag, _n),
                     ['-f', 'lavfi', '-i', 'testsrc2=size=%s:rate=25:duration=%d' % (_size, PART_SECONDS),
                      '-f', 'lavfi', '-i', 'sine=frequency=%d:duration=%d' % (440 + 40 * _n, PART_SECONDS)]
                     + H264 + ['-c:a', 'aac', '-b:a', '%dk' % _kbps, '-output_ts_offset', str(_n * PART_SECONDS)])


def _broadcast_seconds(video, info):
    """How long the video's broadcast has been running, started (again) as described above;
    times holds its start and the last request for a playlist or part."""
    now = time.monotonic()
    with _broadcasts_lock:
        times = _broadcasts.get(video['id'])
        if times is None or (info and now - times[1] > LIVE_REST):
            times = _broadcasts[video['id']] = [now, now]
        elif not info:
            times[1] = now
        return now - times[0]


def live_fields(video):
    if video.get('kind') != 'live' or _broadcast_seconds(video, True) >= video['live_seconds']:
        return {}
    return {'live_playback': '1', 'hlsvp': '%s/api/manifest/hls_variant/id/%s/file/index.m3u8' % (LIVE_HOST, video['id'])}


def live(req):
    """The master playlist, a variant's media playlist and its parts, named by path fields
    (/id/<video>/itag/<itag>/sq/<part>) as YouTube named them."""
    path = req.path.strip('/').split('/')
    names = path[3:] if path[0] == 'api' else path[1:]
    fields = dict(zip(names[0::2], names[1::2]))
    video = LIVE_VIDEOS.get(fields.get('id'))
    itag = int(fields['itag']) if fields.get('itag', '').isdigit() else 0
    master = path[:3] == ['api', 'manifest', 'hls_variant']
    if video is None or not master and itag not in LIVE_FORMATS:
        req.not_found()
        return
    seconds = _broadcast_seconds(video, False)
    made = min(int(seconds // PART_SECONDS) + 1, video['live_seconds'] // PART_SECONDS)
    if path[0] == 'videoplayback':
        if not fields.get('sq', '').isdigit() or int(fields['sq']) >= made:
            req.not_found()
        else:
            req.send_file(media.path(_part_name(itag, int(fields['sq']))), 'video/mp2t')
        return

    lines = ['#EXTM3U']
    if master:
        lines.append('#EXT-X-INDEPENDENT-SEGMENTS')
        for i, (size, codecs, _) in LIVE_FORMATS.items():
            bandwidth = os.path.getsize(media.path(_part_name(i, 0))) * 8 // PART_SECONDS
            lines += ['#EXT-X-STREAM-INF:BANDWIDTH=%d,CODECS="%s",RESOLUTION=%s,FRAME-RATE=25' % (bandwidth, codecs, size),
                      '%s/api/manifest/hls_playlist/id/%s/itag/%d/file/index.m3u8' % (LIVE_HOST, video['id'], i)]
    else:
        first = max(0, made - LISTED_PARTS)
        lines += ['#EXT-X-VERSION:3', '#EXT-X-TARGETDURATION:%d' % PART_SECONDS, '#EXT-X-MEDIA-SEQUENCE:%d' % first]
        for n in range(first, made):
            lines += ['#EXTINF:%d.0,' % PART_SECONDS,
                      '%s/videoplayback/id/%s/itag/%d/source/yt_live_broadcast/sq/%d/file/seg.ts' % (STREAM_HOST, video['id'], itag, n)]
        if seconds >= video['live_seconds']:
            lines.append('#EXT-X-ENDLIST')
    req.send(200, '\n'.join(lines) + '\n', 'application/vnd.apple.mpegurl')


def handle(req):
    if req.host == 'manifest.googlevideo.com' or req.path.startswith('/videoplayback/'):
        live(req)
    elif req.host.endswith('googlevideo.com'):
        stream(req)
    elif req.host.endswith('ytimg.com'):
        thumbnail(req)
    elif req.path == '/get_video_info':
        video_info(req)
    elif req.path == '/watch':
        watch_page(req)
    elif req.path == '/playlist':
        playlist_page(req)
    else:
        req.not_found()
