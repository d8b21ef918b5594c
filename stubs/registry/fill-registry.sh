#!/usr/bin/env bash
# STAND-IN for the Windows registry's contents on this machine. Mono keeps the registry in files
# under MONO_REGISTRY_PATH; this script writes there the values that the programs read:
#   HKLM\Software\IXVONO\GALBETEC\settings  AppInfoManageFilePath  the application information file
#                                           InstallDir             the folder of GALBETEC.exe
# Usage: bash stubs/registry/fill-registry.sh [REGISTRY_DIR]
#   REGISTRY_DIR defaults to $MONO_REGISTRY_PATH, else out/registry; run the programs with
#   MONO_REGISTRY_PATH set to it. GALBETEC_DATA (default ~/Documents/IXVONO/GALBETEC) holds the
#   application information file.
# Other parts add their values with: set_value 'Software\Some\Key' Name 'value'
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
reg="${1:-${MONO_REGISTRY_PATH:-$root/out/registry}}"
data="${GALBETEC_DATA:-$HOME/Documents/IXVONO/GALBETEC}"

xml_escape() { sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' <<<"$1"; }

# set_value KEY NAME VALUE: a string value under HKEY_LOCAL_MACHINE\KEY (Mono stores key names in lower case).
set_value() {
  local dir="$reg/LocalMachine/$(tr '\\A-Z' '/a-z' <<<"$1")" file
  file="$dir/values.xml"
  mkdir -p "$dir"
  [ -f "$file" ] || printf '<values>\n</values>\n' >"$file"
  awk -v n="<value name=\"$2\"" 'index($0,n){skip=1} !skip && $0!="</values>"{print} skip&&index($0,"</value>"){skip=0}' "$file" >"$file.new"
  printf '<value name="%s" type="string">%s</value>\n</values>\n' "$2" "$(xml_escape "$3")" >>"$file.new"
  mv "$file.new" "$file"
}

set_value 'Software\IXVONO\GALBETEC\settings' AppInfoManageFilePath "$data/ApplicationInfo.ccf"
set_value 'Software\IXVONO\GALBETEC\settings' InstallDir "$root/out/GALBETEC"
# The core (014 CalibrationInfoManager) keeps its calibration file below the common documents folder.
set_value 'SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders' 'Common Documents' "${COMMON_DOCUMENTS:-$HOME/Documents}"

echo "export MONO_REGISTRY_PATH=$reg"
