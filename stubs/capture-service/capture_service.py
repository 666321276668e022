#!/usr/bin/env python3
# Stand-in for the thermal-camera capture service. The real service is NOT part of this code; this
# script only writes a storage folder (Data/data.db, images, Local/) in the layout the program reads,
# so the program can be tried without cameras. Standard library only.
#
# Usage: python3 stubs/capture-service/capture_service.py <input.json> <storage-folder>
# The schema comes from ../../src/Database/RecordSchema.sql (relative to this script).
import datetime
import json
import os
import sqlite3
import struct
import sys
import zlib

SHAPES = ["point", "line", "rectangle", "circle", "ellipse", "polygon"]
ALARM_TYPES = ["max", "min", "average", "difference"]
# Example points (image coordinates, "x,y;x,y...") per shape code, shifted per ROI.
POINTS = ["80,60", "20,30;140,30", "30,20;70,50", "80,60;95,60", "40,70;100,100",
          "20,90;60,80;70,110;25,115"]
W, H = 160, 120


def code(value, names):
    return names.index(value) if isinstance(value, str) else int(value)


def milli(deg):
    return int(round(deg * 1000))


def level_of(value, ranges):
    # Level i+1 when value lies in the i-th [low, high) range; the highest matching range wins.
    return max([i + 1 for i, (lo, hi) in enumerate(ranges) if lo <= value < hi] or [0])


def write_png(path, pixel):
    rows = b"".join(b"\0" + bytes(c for x in range(W) for c in pixel(x, y)) for y in range(H))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", W, H, 8, 2, 0, 0, 0))
                + chunk(b"IDAT", zlib.compress(rows, 9)) + chunk(b"IEND", b""))


def ir_pixel(hot, seed):
    # Iron-like palette; a hotter capture is brighter overall. hot is the capture's max temp in C.
    hx, hy = 25 + seed * 37 % 110, 20 + seed * 23 % 80
    gain = min(max((hot - 20) / 100.0, 0.15), 1.0)

    def pixel(x, y):
        if (abs(x - hx) <= 4 and y == hy) or (abs(y - hy) <= 4 and x == hx):
            return (0, 200, 255)
        d = ((x - hx) ** 2 + (y - hy) ** 2) ** 0.5
        t = max(0.0, 1.0 - d / 110.0) * gain + 0.1 * (y / H)
        return (min(255, int(510 * t)), max(0, min(255, int(510 * t - 255))), int(255 * max(0.0, 0.5 - abs(t - 0.3))))
    return pixel


def vis_pixel(seed):
    step = 8 + seed % 9

    def pixel(x, y):
        g = 120 + (40 if ((x + y * (seed % 3)) // step) % 2 else 0) - y // 4
        if 50 <= x < 110 and 40 + seed % 20 <= y < 70 + seed % 20:
            g -= 70
        return (g, g, g + 8)
    return pixel


def main():
    if len(sys.argv) != 3:
        sys.exit("usage: python3 capture_service.py <input.json> <storage-folder>")
    with open(sys.argv[1], encoding="utf-8") as f:
        cfg = json.load(f)
    storage = os.path.abspath(sys.argv[2])
    data_dir = os.path.join(storage, "Data")
    db_path = os.path.join(data_dir, "data.db")
    if os.path.exists(db_path):
        print("note: %s already exists; nothing changed" % db_path)
        return
    os.makedirs(data_dir, exist_ok=True)
    os.makedirs(os.path.join(storage, "Local"), exist_ok=True)
    schema = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "..", "src", "Database", "RecordSchema.sql")
    tmp_path = db_path + ".tmp"
    if os.path.exists(tmp_path):
        os.remove(tmp_path)
    db = sqlite3.connect(tmp_path)
    with open(schema, encoding="utf-8") as f:
        db.executescript(f.read())
    base = os.path.basename(storage)
    db.executemany("INSERT INTO base_magsetting (name, value) VALUES (?, ?)",
                   [("data_dir", base + "/Data"), ("local_dir", base + "/Local"), ("root_dir", base), ("db_version", "1.0")])

    now = datetime.datetime.now().replace(microsecond=0)
    captures = []  # (time, device_id, preset_id, dir_name, rois, capture)
    for cam in cfg["cameras"]:
        dev_id = db.execute("INSERT INTO base_magdevice (name, serial_number, status) VALUES (?, ?, 0)",
                            (cam["name"], cam["serial"])).lastrowid
        dir_name = "%s(%s)" % (cam["name"], cam["serial"])
        os.makedirs(os.path.join(data_dir, dir_name), exist_ok=True)
        for order, pre in enumerate(cam.get("presets", []), 1):
            pre_id = db.execute('INSERT INTO base_magpreset (device_id, name, "index", "order", status, decsription) '
                                'VALUES (?, ?, ?, ?, 0, ?)',
                                (dev_id, pre["name"], pre["index"], order, pre.get("description", ""))).lastrowid
            rois = []
            for n, roi in enumerate(pre.get("rois", [])):
                shape = code(roi["shape"], SHAPES)
                points = ";".join("%d,%d" % (int(p.split(",")[0]) + 12 * n, int(p.split(",")[1]))
                                  for p in POINTS[shape].split(";"))
                alarm_temp = ";".join("%d,%d" % (milli(lo), milli(hi)) for lo, hi in roi["alarm_ranges"])
                roi_id = db.execute("INSERT INTO base_magroi (device_id, preset_id, name, shape, alarm_type, emissivity, "
                                    "alarm_temp, points, status, ref_count) VALUES (?, ?, ?, ?, ?, ?, ?, ?, 0, 0)",
                                    (dev_id, pre_id, roi["name"], shape, code(roi["alarm_type"], ALARM_TYPES),
                                     int(round(roi["emissivity"] * 100)), alarm_temp, points)).lastrowid
                rois.append((roi_id, roi))
            for cap in pre.get("captures", []):
                when = now - datetime.timedelta(hours=cap["hours_ago"])
                captures.append((when, dev_id, pre_id, dir_name, rois, cap))

    captures.sort(key=lambda c: c[0])  # stored oldest first, as a running service would
    for when, dev_id, pre_id, dir_name, rois, cap in captures:
        stamp = when.strftime("%Y-%m-%d %H:%M:%S")
        temps, levels = [], []
        for roi_id, roi in rois:
            if roi["name"] not in cap["temps"]:
                sys.exit("capture at hours_ago=%s lacks temps for ROI %r" % (cap["hours_ago"], roi["name"]))
            mx, mn, av = cap["temps"][roi["name"]]
            watched = [mx, mn, av, mx - mn][code(roi["alarm_type"], ALARM_TYPES)]
            levels.append(level_of(watched, roi["alarm_ranges"]))
            temps.append((roi_id, milli(mx), milli(mn), milli(av), levels[-1]))
        level = cap.get("alarm_level", max(levels or [0]))
        rec_id = db.execute("INSERT INTO base_magrecord (device_id, preset_id, capture_time, alarm_level, roi_count, "
                            "status, envs, dir_name, ir_filename, vis_filename, video_filename) "
                            "VALUES (?, ?, ?, ?, ?, 0, '', ?, '', '', '')",
                            (dev_id, pre_id, stamp, level, len(temps), dir_name)).lastrowid
        suffix = "%d_%s.png" % (rec_id, when.strftime("%Y%m%d_%H%M%S"))
        ir_name, vis_name = "ir_" + suffix, ("vis_" + suffix if cap.get("vis", True) else "")
        db.execute("UPDATE base_magrecord SET ir_filename = ?, vis_filename = ? WHERE id = ?", (ir_name, vis_name, rec_id))
        folder = os.path.join(data_dir, dir_name)
        write_png(os.path.join(folder, ir_name), ir_pixel(max([t[1] for t in temps] or [0]) / 1000.0, rec_id))
        if vis_name:
            write_png(os.path.join(folder, vis_name), vis_pixel(rec_id))
        for roi_id, mx, mn, av, lv in temps:
            db.execute("INSERT INTO base_magtemperature (record_id, roi_id, device_id, preset_id, capture_time, "
                       "target_temp, max_temp, max_fixed_temp, min_temp, min_fixed_temp, ave_temp, ave_fixed_temp, "
                       "alarm_level, status, is_sibling_alarm) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, 0)",
                       (rec_id, roi_id, dev_id, pre_id, stamp, mx, mx, mx, mn, mn, av, av, lv))
            db.execute("UPDATE base_magroi SET ref_count = ref_count + 1 WHERE id = ?", (roi_id,))
    db.commit()
    db.close()
    os.replace(tmp_path, db_path)
    print("wrote %s: %d cameras, %d captures" % (db_path, len(cfg["cameras"]), len(captures)))


if __name__ == "__main__":
    main()
