#!/usr/bin/env bash
# Resolves a merge conflict in Assembly-CSharp.csproj: inside the EXCLUDED block both sides are dropped
# (the block is rewritten by update_excludes.py); outside it, both sides' lines are kept.
set -e
cd "$(dirname "$0")/.."
python3 - <<'PY'
out, inside, side = [], False, None
for line in open('Assembly-CSharp.csproj').read().splitlines(True):
    if line.startswith('<<<<<<< '): side = 'ours'; continue
    if line.startswith('=======') and side: side = 'theirs'; continue
    if line.startswith('>>>>>>> '): side = None; continue
    if 'BEGIN EXCLUDED' in line: inside = True
    if 'END EXCLUDED' in line: inside = False
    if inside and 'Compile Remove' in line: continue
    if side and line in out[-40:] : continue
    out.append(line)
open('Assembly-CSharp.csproj', 'w').write(''.join(out))
PY
[ "${1:-}" = "--no-update" ] || python3 tools/update_excludes.py | tail -1
