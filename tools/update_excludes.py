#!/usr/bin/env python3
"""Rewrites the list of src/ files that don't compile yet (between the EXCLUDED markers of
Assembly-CSharp.csproj): starts from the whole of src/, builds, leaves out each file the compiler
names in an error, and repeats until the build is clean. Errors outside src/ stop it."""
import os, re, subprocess, sys

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
PROJ = os.path.join(ROOT, 'Assembly-CSharp.csproj')
ERROR = re.compile(r'^(.*?)\(\d+,\d+\): error (CS\d+): (.*?)(?: \[.*\])?$', re.M)

def write(excluded):
    text = open(PROJ, encoding='utf-8').read()
    begin = text.index('<!-- BEGIN EXCLUDED -->\n') + len('<!-- BEGIN EXCLUDED -->\n')
    end = text.rindex('<!-- END EXCLUDED -->')
    end = text.rindex('\n', 0, end) + 1
    lines = ''.join('    <Compile Remove="%s" />\n' % p for p in sorted(excluded))
    open(PROJ, 'w', encoding='utf-8').write(text[:begin] + lines + text[end:])

def build():
    r = subprocess.run(['dotnet', 'build', PROJ, '-nologo', '-v', 'q', '-clp:NoSummary', '-p:NoWarn=CS8981'],
                       capture_output=True, text=True, cwd=ROOT)
    return r.returncode, r.stdout + r.stderr

def main():
    excluded = set()
    for round_ in range(200):
        write(excluded)
        code, out = build()
        errors = ERROR.findall(out)
        with open(os.path.join(ROOT, 'obj', 'excludes-round%d.log' % round_), 'w') as log:
            log.write(out)
        bad, outside = set(), set()
        for path, cs, msg in errors:
            rel = os.path.relpath(path.strip(), ROOT).replace(os.sep, '/')
            (bad if rel.startswith('src/') else outside).add((rel, cs, msg))
        if outside:
            for e in sorted(outside)[:60]:
                print('%s: %s %s' % e)
            sys.exit('errors outside src/: mend them first')
        if not bad:
            if code != 0:
                print(out[-3000:])
                sys.exit('build failed without a located error')
            break
        excluded |= {b[0] for b in bad}
        print('round %d: %d errors, %d files left out' % (round_, len(errors), len(excluded)), flush=True)
    total = sum(1 for d, _, fs in os.walk(os.path.join(ROOT, 'src')) for f in fs if f.endswith('.cs'))
    print('%d of %d files of src/ compile; %d left out' % (total - len(excluded), total, len(excluded)))

if __name__ == '__main__':
    main()
