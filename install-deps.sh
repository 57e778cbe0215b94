#!/usr/bin/env bash
# Installs what the build, the tests and the game need beside the .NET SDK: SDL2, OpenGL and
# OpenAL for MonoGame's DesktopGL, and FreeImage, FreeType, fontconfig, a font and ffmpeg for the
# content builder. Safe to run twice.
set -euo pipefail

SUDO=""
if [ "$(id -u)" -ne 0 ]; then SUDO="sudo"; fi

$SUDO apt-get update
DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends \
    xvfb xauth libsdl2-2.0-0 libopenal-dev libgl1-mesa-dri fontconfig fonts-dejavu-core \
    libfreeimage-dev libfreetype-dev ffmpeg

# dotnet-mgcb 3.8.3 runs ffmpeg and ffprobe under these names.
$SUDO ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
$SUDO ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe

dotnet tool restore
