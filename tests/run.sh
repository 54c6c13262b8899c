#!/bin/bash
# Builds the program, then runs it under Mono against an empty registry and checks what it prints.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v quiet || exit 1
EXE="$PWD/bin/Debug/net48/Program.exe"
KEY='HKEY_CURRENT_USER\Software\Demo'
HOME_DIR=$(mktemp -d)
trap 'rm -rf "$HOME_DIR"' EXIT
passed=0
failed=0

run() {
    HOME="$HOME_DIR" mono "$EXE" "$@"
}

check() {
    if [ "$2" == "$3" ]; then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL $1: expected '$3', got '$2'"
    fi
}

run set "$KEY" '{"Name":"Ann","Count":5,"Flag":true}'
check "set then get" "$(run get "$KEY" '{"Name":"","Count":0,"Flag":""}')" '{"Name":"Ann","Count":5,"Flag":"True"}'
check "missing name keeps default" "$(run get "$KEY" '{"Nobody":"none","Zero":0,"On":true}')" '{"Nobody":"none","Zero":0,"On":true}'
# Mono keeps each key's values in a values.xml file: write binary and multi-string values there.
mkdir -p "$HOME_DIR/.mono/registry/CurrentUser/software/arrays"
echo '<values><value name="Bin" type="bytearray">AQID</value><value name="Multi" type="string-array"><string>a</string><string>b</string></value></values>' > "$HOME_DIR/.mono/registry/CurrentUser/software/arrays/values.xml"
check "binary and multi-string values" "$(run get 'HKEY_CURRENT_USER\Software\Arrays' '{"Bin":"","Multi":""}')" '{"Bin":"AQID","Multi":["a","b"]}'
check "wrong argument count" "$(run get "$KEY")" 'Invalid paramaters'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
