#!/usr/bin/env bash
cd "$(dirname "$0")/.."
dotnet build src/X3000TaskService -o tests/build -nologo -v q || exit 1
export XDG_DATA_HOME=$(mktemp -d)
d=$XDG_DATA_HOME
trap 'rm -rf "$d"' EXIT
echo '<Task><A/></Task>' > "$d/a.xml"
echo '<Task><B/></Task>' > "$d/b.xml"
pass=0 fail=0
x() { dotnet tests/build/X3000TaskService.dll "$@"; echo $?; }
ok() { if [ $1 = 0 ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAILED: $2"; fi; }
[ $(x CREATE Nightly "-path=\"$d/a.xml\"") = 0 ] && cmp -s "$d/a.xml" "$d/Tasks/Nightly"; ok $? create
[ $(x create Nightly "-path=$d/b.xml") = 0 ] && cmp -s "$d/b.xml" "$d/Tasks/Nightly"; ok $? "create replaces"
[ $(x delete Nightly) = 0 ] && [ ! -e "$d/Tasks/Nightly" ]; ok $? delete
[ $(x delete Nightly) = 0 ]; ok $? "delete missing"
[ $(x create) = 160 ]; ok $? "too few arguments"
[ $(x remove Nightly) = 87 ]; ok $? "unknown command"
[ $(x create Other "-path=$d/none.xml") = 2 ] && [ ! -e "$d/Tasks/Other" ]; ok $? "missing file"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
