#!/usr/bin/env bash
# Runs the tests after `dotnet build PenSuite.sln`, one group per process: the programs keep
# process-wide state (one IPC server channel per AppDomain on Mono, WinForms threads, the registry);
# the desktop adapter's tests each start the adapter's main form, once per process.
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
export HOME="$(mktemp -d)"   # the programs' settings start as on a new machine (the core keeps its mode in ~/OpenSTAGE)
export MONO_REGISTRY_PATH="$HOME/registry"   # Registry.LocalMachine: Mono's machine registry stays untouched
trap 'rm -rf "$HOME"' EXIT
status=0
for group in \
  "FullyQualifiedName~PenSuite.Tests.StreamingManagerTests|FullyQualifiedName~PenSuite.Tests.PenDataSdkTests|FullyQualifiedName~PenSuite.Tests.StreamingReceiverTests|FullyQualifiedName~PenSuite.Tests.PadAreaLookupTests|FullyQualifiedName~PenSuite.Tests.IniTextTests|FullyQualifiedName~PenSuite.Tests.PaperInfoTests|FullyQualifiedName~PenSuite.Tests.FormTextTests|FullyQualifiedName~PenSuite.Tests.ImageControlTests|FullyQualifiedName~PenSuite.Tests.AreaLookupTests|FullyQualifiedName~PenSuite.Tests.CommonTests|FullyQualifiedName~PenSuite.Tests.MouseControlTests|FullyQualifiedName~PenSuite.Tests.NativeStubsTests" \
  "FullyQualifiedName~PenSuite.Tests.PenDriverTests" \
  "FullyQualifiedName~PenSuite.Tests.CoreTests|FullyQualifiedName~PenSuite.Tests.CoreToolbarTests" \
  "FullyQualifiedName~PenSuite.Tests.PreseCoreTests|FullyQualifiedName~PenSuite.Tests.PreseJobTests" \
  $(grep -A1 '\[Fact\]' tests/Desktop/DesktopAdapterTests.cs | grep -o 'void [A-Za-z_]*' | sed 's/void /FullyQualifiedName~PenSuite.Tests.DesktopAdapterTests./')
do
  xvfb-run -a dotnet test PenSuite.sln --no-build --filter "$group" || status=1
done
exit $status
