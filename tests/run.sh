#!/usr/bin/env bash
# Builds the program and runs it through its start on small legacy files written into a temporary folder.
cd "$(dirname "$0")/.."
dotnet build src -nologo -v q || exit 1
dir=$(mktemp -d)
passed=0
failed=0

start()
{
    out=$(dotnet run --no-build --project src -- "$@" 2>&1)
    code=$?
}

# gave <exit code> <text>: the last start exited with that code and printed that text.
gave()
{
    [ "$code" = "$1" ] && grep -qF -- "$2" <<< "$out"
}

check()
{
    name=$1
    shift
    if "$@"
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL $name: exit $code: $out"
    fi
}

# The jobs: a legacy file of each kind, with comments, comes into the output file as one section.
for job in sim11:Simulation nwk11:Network ECOLAB11:EcoLab
do
    kind=${job%:*}
    printf '[Run]\n  Kind = %s // the kind\n// [Old]\nEndSect\n' "$kind" > "$dir/in.$kind"
    start "$dir/in.$kind" "$dir/$kind.out"
    check "$kind import" gave 0 "in.$kind: 1 sections imported"
    expected=$(printf "[MHydro]\nResultFolder = '%s'\n[%s]\n" "$dir/$kind.out" "${job#*:}"; cat "$dir/in.$kind"; printf 'EndSect\nEndSect')
    check "$kind output" [ "$(cat "$dir/$kind.out")" = "$expected" ]
done

# The error paths.
start "$dir/in.sim11"
check "one argument" gave 1 "Usage"
start "$dir/none.sim11" "$dir/out"
check "missing legacy file" gave 1 "doesn't exist"
printf '[Run]\nEndSect\n' > "$dir/in.txt"
start "$dir/in.txt" "$dir/out"
check "unsupported extension" gave 1 "Unsupported file extension"
start "$dir/in.sim11" "$dir/no/out"
check "unsaved output" gave 2 "Unable to save"
: > "$dir/empty.nwk11"
start "$dir/empty.nwk11" "$dir/out"
check "empty legacy file" gave 4 "it holds no section"
printf '[Run]\n[Node]\nEndSect\n' > "$dir/open.ecolab11"
start "$dir/open.ecolab11" "$dir/out"
check "unclosed section" gave 4 "its sections don't close"
printf 'EndSect\n[Run]\n' > "$dir/reversed.sim11"
start "$dir/reversed.sim11" "$dir/out"
check "section closed before it opens" gave 4 "its sections don't close"
start "$dir/empty.nwk11" "$dir/no/out"
check "both failed" gave 6 "Unable to save"

rm -rf "$dir"
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
