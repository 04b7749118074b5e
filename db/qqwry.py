#!/usr/bin/env python3
"""Writes src/App_Data/qqwry.dat, a small IP-location file in the classic QQWry format read by Dalravik.WebUI.UserIPAddress:
8-byte header (offsets of the first and last index record), 7-byte index records (start IP + 3-byte record offset), records of
end IP + country and area strings in GBK; a repeated location is a mode-1 redirect, a repeated string a mode-2 redirect.
Covers every IPv4 address: loopback is 本机地址, three documentation networks stand for a few provinces. Run: python3 db/qqwry.py"""
import ipaddress, os, struct

RANGES = [  # (first, last, country, area)
    ("0.0.0.0", "126.255.255.255", "IANA", "保留地址"),
    ("127.0.0.0", "127.255.255.255", "本机地址", ""),
    ("128.0.0.0", "192.0.1.255", "IANA", "保留地址"),
    ("192.0.2.0", "192.0.2.127", "江苏省南京市", "测试网络"),
    ("192.0.2.128", "192.0.2.255", "江苏省南京市", ""),
    ("192.0.3.0", "198.51.99.255", "IANA", "保留地址"),
    ("198.51.100.0", "198.51.100.255", "北京市海淀区", "测试网络"),
    ("198.51.101.0", "203.0.112.255", "IANA", "保留地址"),
    ("203.0.113.0", "203.0.113.255", "上海市", "测试网络"),
    ("203.0.114.0", "255.255.255.255", "IANA", "保留地址"),
]

def ip(text):
    return int(ipaddress.IPv4Address(text))

def main():
    data = bytearray(8)
    strings, locations, index = {}, {}, []
    def put_string(text):
        if text and text in strings:
            data.extend(b"\x02" + strings[text].to_bytes(3, "little"))
        else:
            if text:
                strings[text] = len(data)
            data.extend(text.encode("gbk") + b"\0")
    for first, last, country, area in RANGES:
        index.append((ip(first), len(data)))
        data.extend(struct.pack("<I", ip(last)))
        if (country, area) in locations:
            data.extend(b"\x01" + locations[(country, area)].to_bytes(3, "little"))
            continue
        locations[(country, area)] = len(data)
        put_string(country)
        put_string(area)
    first_index = len(data)
    for start, offset in index:
        data.extend(struct.pack("<I", start) + offset.to_bytes(3, "little"))
    data[0:8] = struct.pack("<II", first_index, len(data) - 7)
    path = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "App_Data", "qqwry.dat")
    with open(path, "wb") as f:
        f.write(data)

main()
