#!/usr/bin/env bash
# Stands in for Xamarin.Android's resource step: aapt compiles Resources/ and R.java becomes Resource.designer.cs.
# Usage: make-resource.sh <project dir> <output .cs file>
set -euo pipefail
proj=$1; out=$2; work=$(dirname "$out")/aapt
rm -rf "$work"; mkdir -p "$work/res" "$work/gen"
python3 - "$proj/Resources" "$work/res" <<'PY'
import os, re, sys
src, dst = sys.argv[1:3]
ref = re.compile(r'@(\+?)(layout|drawable|menu|anim|font|mipmap)/(\w+)')
for d in os.listdir(src):
    os.makedirs(os.path.join(dst, d), exist_ok=True)
    for f in os.listdir(os.path.join(src, d)):
        data = open(os.path.join(src, d, f), 'rb').read()
        if f.endswith('.xml'):
            data = ref.sub(lambda m: '@%s%s/%s' % (m.group(1), m.group(2), m.group(3).lower()), data.decode()).encode()
        open(os.path.join(dst, d, f.lower()), 'wb').write(data)
PY
aapt package -m -J "$work/gen" -M "$proj/Properties/AndroidManifest.xml" -S "$work/res" \
  -I /usr/share/android-framework-res/framework-res.apk
python3 - "$(find "$work/gen" -name R.java)" "$out" "$proj/Resources" <<'PY'
import os, re, sys
java, out, res = sys.argv[1:4]
names = {'anim': 'Animation', 'attr': 'Attribute', 'color': 'Color', 'dimen': 'Dimension', 'drawable': 'Drawable',
         'font': 'Font', 'id': 'Id', 'layout': 'Layout', 'menu': 'Menu', 'string': 'String', 'style': 'Style',
         'styleable': 'Styleable'}
case = {}  # file resources keep the case of their file names, as in Xamarin
for d in os.listdir(res):
    for f in os.listdir(os.path.join(res, d)):
        n = f.split('.')[0]
        case[(d.split('-')[0], n.lower())] = n
text = re.sub(r'/\*.*?\*/', '', open(java).read(), flags=re.S)
o = ['// Generated from Resources/ by stubs/Android/build/make-resource.sh.', 'namespace ZalvaTo.App.Droid', '{',
     '\tpublic partial class Resource', '\t{']
for cls, body in re.findall(r'public static final class (\w+) \{(.*?)\n    \}', text, re.S):
    o.append('\t\tpublic partial class %s' % names.get(cls, cls.capitalize()))
    o.append('\t\t{')
    for arr, vals in re.findall(r'public static final int\[\] (\w+) = \{(.*?)\};', body, re.S):
        o.append('\t\t\tpublic static int[] %s = new int[] { %s };' % (arr, ', '.join(vals.replace(',', ' ').split())))
    for n, v in re.findall(r'public static final int (\w+)\s*=\s*(\w+);', body):
        o.append('\t\t\tpublic const int %s = %s;' % (case.get((cls, n), n), v))
    o.append('\t\t}')
o += ['\t}', '}', '']
open(out, 'w').write('\n'.join(o))
PY
