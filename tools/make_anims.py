#!/usr/bin/env python3
"""Writes the animation data that CAniClipManager.PreInstallEX loads, src/Resources/<path>.bytes.

Run from anywhere: python3 tools/make_anims.py. The layout (all little-endian):
  file : Int32 version (1), Int32 costume-part count, Int32 clip count, the clips
  clip : string name (BinaryWriter: 7-bit length, UTF-8), Int32 frame count, the root node
  node : Int16 id, byte collider effect type, byte attack area (1), byte missile (1), the 11 key-frame tracks,
         Int32 -1 (no nested clip), Int32 child count, the child nodes
  track: Int32 key count, then each key: Int32 frame and its value (fields in TRACKS)
Every clip of a file animates the same nodes (the first clip makes them). Units are the game's pixels; an
actor's root sits on the ground line, facing right.
"""
import os
import struct

TRACKS = [("img", "<hh"), ("pos", "<ff"), ("scale", "<ff"), ("angle", "<f"), ("flip", "<BB"), ("order", "<i"),
          ("alpha", "<B"), ("visible", "<B"), ("color", "<BBB"), ("collider", "<ffffi"), ("missile", "<B")]


def node(nid, children=(), attack=False, **tracks):
    """tracks: name -> list of (frame, value tuple); a bare tuple is one key at frame 0."""
    return (nid, attack, {k: v if isinstance(v, list) else [(0, v)] for k, v in tracks.items()}, children)


def pack_node(n):
    nid, attack, tracks, children = n
    out = struct.pack("<hBBB", nid, 0, 1 if attack else 0, 0)
    for name, fmt in TRACKS:
        keys = tracks.get(name, [])
        out += struct.pack("<i", len(keys))
        for frame, value in keys:
            out += struct.pack("<i", frame) + struct.pack(fmt, *value)
    out += struct.pack("<ii", -1, len(children))
    return out + b"".join(pack_node(c) for c in children)


def pack_clip(name, frames, root):
    text = name.encode()
    return bytes([len(text)]) + text + struct.pack("<i", frames) + pack_node(root)


def write(path, parts, clips):
    data = struct.pack("<iii", 1, parts, len(clips)) + b"".join(pack_clip(*c) for c in clips)
    file = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "Resources", path + ".bytes")
    os.makedirs(os.path.dirname(file), exist_ok=True)
    with open(file, "wb") as f:
        f.write(data)


def bob(frames, dy, base=0.0, x=0.0):
    """Position keys going up by dy at mid-clip and back down."""
    return [(0, (x, base)), (frames // 2, (x, base + dy)), (frames - 1, (x, base))]


# An actor: a body node with its body box and its other parts as children. Each clip is
# (name, frames, body position keys, extra tracks per node id, attack box or None).
def actor(path, parts, box, limbs, clips, attack=None):
    out = []
    for name, frames, body_pos, extra, hits in clips:
        kids = []
        for nid, part, pos in limbs:
            tracks = dict(img=(part, 0), pos=pos)
            tracks.update(extra.get(nid, {}))
            if attack and nid == attack[0]:
                # the attack node keeps its flag in every clip; its box exists only where the clip hits
                if hits:
                    tracks["collider"] = (*attack[1], 0)
                kids.append(node(nid, attack=True, **tracks))
            else:
                kids.append(node(nid, **tracks))
        body = dict(img=(0, 0), pos=body_pos, collider=(*box, 0))
        body.update(extra.get(0, {}))
        out.append((name, frames, node(0, kids, **body)))
    write(path, parts, out)


def one_part(path, clips):
    """A one-node object without boxes; clips: (name, frames, tracks)."""
    write(path, 1, [(name, frames, node(0, **{"img": (0, 0), **tracks})) for name, frames, tracks in clips])


# The hero (and his clone): parts 0 armor, 1 helmet, 2 shield, 3 lance; the lance is the attack area of the
# running clips, "move" and "fly", reaching 30-80 px ahead of him at lance height.
actor("Hero/Datas/hero", 4, (0, 50, 50, 100),
      [(1, 1, (0, 85)), (2, 2, (-12, 45)), (3, 3, (30, 45))],
      [("idle", 16, bob(16, 2), {}, False),
       ("win", 16, bob(16, 10), {3: dict(angle=[(0, (0,)), (8, (45,)), (15, (0,))])}, False),
       ("dead", 12, (0, 0), {0: dict(angle=[(0, (0,)), (11, (90,))])}, False),
       ("move", 8, bob(8, 4), {}, True),
       ("stun", 16, (0, 0), {1: dict(angle=[(0, (-10,)), (8, (10,)), (15, (-10,))])}, False),
       ("fly", 8, bob(8, 6, 20), {}, True)],
      attack=(3, (25, 0, 50, 20)))

# The mobs the mob table names (Mobs/Datas/<name>), the boss and the treasure box: a body box each, no attack
# area (the hero's lance hits them; what they do back is CHero's rule). Parts 0 body, 1 head, 2 arm, 3 feet.
for name, size in [("slime", 0.8), ("goblin", 1.0), ("skeleton", 1.1), ("orc", 1.2), ("ogre", 1.5), ("boss", 2.0)]:
    w, h = 60 * size, 80 * size
    red = dict(color=[(0, (255, 80, 80)), (7, (255, 255, 255))])
    actor("Mobs/Datas/" + name, 4, (0, h / 2, w, h),
          [(1, 1, (0, h * 0.85)), (2, 2, (w / 3, h * 0.45)), (3, 3, (0, 5))],
          [("idle", 16, bob(16, 2), {}, False),
           ("hit", 8, [(0, (0, 0)), (3, (-6, 0)), (7, (0, 0))], {0: red}, False),
           ("win", 16, bob(16, 12), {}, False),
           ("dead", 12, (0, 0), {0: dict(angle=[(0, (0,)), (11, (-90,))])}, False),
           ("move", 8, bob(8, 4), {}, False),
           ("stun", 16, (0, 0), {1: dict(angle=[(0, (-10,)), (8, (10,)), (15, (-10,))])}, False),
           ("fly", 8, bob(8, 6, 20), {}, False)])

# The box, once open, has no body: the hero runs past it.
write("Mobs/Datas/treasurebox", 1, [
    ("idle", 16, node(0, img=(0, 0), pos=bob(16, 1), collider=(0, 30, 60, 60, 0))),
    ("open", 8, node(0, img=[(0, (0, 0)), (4, (0, 1))], scale=[(0, (1, 1)), (4, (1.2, 1.2)), (7, (1, 1))]))])

# Drops: costume 0/1 of the gem is gem/rune, of the potion HP/power; the coin has costumes 0-2.
one_part("Mobs/Datas/gem", [("spin", 8, dict(scale=[(0, (1, 1)), (4, (0.2, 1)), (7, (1, 1))]))])
one_part("Mobs/Datas/coin", [("spin", 8, dict(scale=[(0, (1, 1)), (4, (0.2, 1)), (7, (1, 1))]))])
one_part("Mobs/Datas/potion", [("idle", 16, dict(pos=bob(16, 4))),
                               ("fly", 8, dict(angle=[(0, (0,)), (7, (315,))]))])

# Pets (Pets/<ImgName>/<ImgName>): CPet plays "idle" and "move", the title's pet clip 1.
for pet in ["cat", "dog", "bird", "dragon"]:
    one_part("Pets/%s/%s" % (pet, pet), [("idle", 16, dict(pos=bob(16, 2))), ("move", 8, dict(pos=bob(8, 6)))])

# Scene objects: each plays its first clip from the start on, or when its script says.
one_part("Mobs/Datas/torch", [("burn", 9, dict(img=[(0, (0, 0)), (3, (0, 1)), (6, (0, 2))]))])
one_part("Mobs/Datas/spider", [("crawl", 8, dict(angle=[(0, (-8,)), (4, (8,)), (7, (-8,))]))])
one_part("UI/Datas/cursor", [("point", 16, dict(pos=bob(16, -10)))])
one_part("UI/Datas/bossicon", [("blink", 16, dict(alpha=[(0, (255,)), (8, (120,)), (15, (255,))]))])
one_part("UI/Datas/reddragon", [("fly", 16, dict(pos=bob(16, 10), img=[(0, (0, 0)), (8, (0, 1))]))])
# The block and dodge words: they pop up and fade, played once.
for word in ["block", "dodge"]:
    one_part("Effects/Datas/" + word, [("pop", 15, dict(pos=[(0, (0, 0)), (14, (0, 40))],
                                                         scale=[(0, (0.5, 0.5)), (4, (1.2, 1.2)), (7, (1, 1))],
                                                         alpha=[(0, (255,)), (8, (255,)), (14, (0,))]))])
