#!/usr/bin/env bash
# Host script: lays out, once, a Windows-like host for AssemblyManagerConsole in the folder HOST, then runs the
# tool there (under Mono) with the arguments given:
#   bash stubs/host.sh HOST /version:11.3.0.30 /compilemode:prebuilt /action:install /framework:45,40
# HOST/registry  Mono's registry (MONO_REGISTRY_PATH): the .NET Framework 2.0, 3.5, 4.0 and 4.5 setup values,
#                the studio folder, and the Essential Studio and Orubase AssemblyFoldersEx keys
# HOST/studio    the studio folder: a strong-named sample of each Assemblies.xml entry for each framework that
#                it lists, for prebuilt, debug and release, under the literal Windows names that the tool builds
# HOST/program   the tool's working folder: the tool, Assemblies.xml, SyncGacutil.exe and SyncGacutil_40.exe
#                (stand-ins that hand on to Mono's gacutil) and, under the literal names that the tool starts,
#                the stand-in for MultiTargetManagerConsole.exe and SyncfusionSilverlightSwitcher.exe
# HOST/gac       the GAC that the gacutil stand-in installs into (SYNC_GAC_ROOT)
# The tool is taken from the folder AMC_BUILD when it is set, else built from src/.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
host=$(cd "$1" && pwd)
shift
program=$host/program
studio=$host/studio
version=11.3.0.30

# key PATH [NAME TYPE VALUE]...: a key of HKEY_LOCAL_MACHINE in Mono's registry, with its values
key() {
    local folder=$host/registry/LocalMachine/$1
    mkdir -p "$folder"
    shift
    [ $# -gt 0 ] || return 0
    { echo "<values>"; while [ $# -gt 0 ]; do echo "<value name=\"$1\" type=\"$2\">$3</value>"; shift 3; done; echo "</values>"; } > "$folder/values.xml"
}

if [ ! -f "$program/AssemblyManagerConsole.exe" ]; then
    build=${AMC_BUILD:-$host/build}
    [ -n "$AMC_BUILD" ] || dotnet build "$stubs/../src/AssemblyManagerConsole.csproj" -o "$build" -v q -nologo >&2
    mkdir -p "$program" "$host/MultiTargetManager" "$host/SilverlightVersionSwitcher" "$studio" "$host/gac"
    cp "$build/AssemblyManagerConsole.exe" "$build/AssemblyManagerConsole.exe.config" "$build/Assemblies.xml" "$program/"
    mcs -out:"$program/SyncGacutil.exe" "$stubs/SyncGacutil.cs"
    cp "$program/SyncGacutil.exe" "$program/SyncGacutil_40.exe"
    mcs -out:"$host/StandIn.exe" "$stubs/StandIn.cs"
    # Mono starts ..\Folder\Name.exe only when it is both a file of that literal name and at ../Folder/Name.exe
    for standIn in 'MultiTargetManager\MultiTargetManagerConsole.exe' 'SilverlightVersionSwitcher\SyncfusionSilverlightSwitcher.exe'; do
        cp "$host/StandIn.exe" "$program/..\\$standIn"
        cp "$host/StandIn.exe" "$host/${standIn//\\//}"
    done
    chmod +x "$host"/*/*.exe

    key "software/microsoft/net framework setup/ndp/v2.0.50727" Install int 1
    key "software/microsoft/net framework setup/ndp/v3.5" Install int 1
    key "software/microsoft/net framework setup/ndp/v4/full" Install int 1 Release int 378389
    key "software/syncfusion/essential suite/installedversions/$version" "" string "$studio/"
    key "software/microsoft/.netframework/v4.0.30319/assemblyfoldersex/syncfusion essential studio $version"
    key "software/microsoft/.netframework/v4.0.30319/assemblyfoldersex/syncfusion orubase studio $version"

    # Samples carry the version of AssemblyUtils.FrameworkAssemblyVersion, e.g. 11.345.0.30 for 4.5.
    while read -r line; do
        [[ $line =~ Name=\"([^\"]+)\" ]] || continue
        name=${BASH_REMATCH[1]}
        for framework in 20 35 40 45; do
            [[ $line == *"Framework$framework=\"true\""* ]] || continue
            echo "[assembly: System.Reflection.AssemblyVersion(\"${version%.*.*}$framework.${version#*.*.}\")]" > "$host/sample.cs"
            mcs -target:library -keyfile:"$stubs/../src/AssemblyManagerConsole.snk" -out:"$host/$name.dll" "$host/sample.cs"
            dotted=${framework:0:1}.${framework:1}
            for folder in "precompiledassemblies\\$version\\$dotted\\" "UserAssemblies\\$version\\$dotted\\debug\\" "UserAssemblies\\$version\\$dotted\\release\\"; do
                mkdir -p "$studio/$folder"
                cp "$host/$name.dll" "$studio/$folder$name.dll"
            done
            rm "$host/$name.dll"
        done
    done < "$program/Assemblies.xml"
    rm "$host/sample.cs"
fi

cd "$program"
MONO_REGISTRY_PATH=$host/registry SYNC_GAC_ROOT=$host/gac exec mono AssemblyManagerConsole.exe "$@"
