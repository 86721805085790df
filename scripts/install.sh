#!/usr/bin/env bash
# Install step: records the install root in Mono's registry, as the Windows installer did.
# OPI.Utils.GetRootFolderFromRegKey("SolleLor") reads HKLM\SOFTWARE\SolleLor\RootFolder and the
# programs take their Bin, Configuration and workspace folders from it.
set -euo pipefail
ROOT="${1:-$(cd "$(dirname "$0")/.." && pwd)/out/OBS}"
KEY="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/sollelor"
mkdir -p "$KEY"
cat > "$KEY/values.xml" <<XML
<values>
<value name="RootFolder"
type="string">$ROOT</value>
</values>
XML
echo "RootFolder = $ROOT"
# The shared folders the installer laid beside the product (OBSConst.OB_COMMON_FOLDER): the
# desktop program's integration check looks for Common/apache2. Apache itself is not installed here.
mkdir -p "$ROOT/../Common/apache2" "$ROOT/../Common/WebDav"
