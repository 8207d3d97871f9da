#!/usr/bin/env python3
"""Writes values into Mono's registry (the stand-in for the Windows registry under Mono):
    python3 stubs/registry.py CurrentUser software/telvitor UseProxy=1 ProxyPort=8777
Creates the key when it is missing (a key with no values stands for an installed program)."""
import os
import sys
import xml.etree.ElementTree as ET


def write(hive, key, pairs):
    folder = os.path.join(os.path.expanduser('~/.mono/registry'), hive, *key.lower().split('/'))
    os.makedirs(folder, exist_ok=True)
    path = os.path.join(folder, 'values.xml')
    root = ET.parse(path).getroot() if os.path.exists(path) else ET.Element('values')
    for name, value in pairs:
        node = next((v for v in root.findall('value') if v.get('name') == name), None)
        if node is None:
            node = ET.SubElement(root, 'value', name=name)
        node.set('type', 'string')
        node.text = value
    ET.ElementTree(root).write(path)


if __name__ == '__main__':
    write(sys.argv[1], sys.argv[2], [a.split('=', 1) for a in sys.argv[3:]])
