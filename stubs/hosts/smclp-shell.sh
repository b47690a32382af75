#!/bin/bash
# Stand-in for a server management controller's SSH console (SMASH CLP), the host that
# SshScanning.scanDrac talks to: answers "smclp" and "show system1", closes after 3 idle seconds.
printf '/admin1-> '
while read -r -t 3 line; do
  case "$line" in
    smclp) printf 'SMASH CLP ready\n/admin1-> ' ;;
    "show system1") printf '/system1\n  Targets:\n    sp1\n  Properties:\n    name = %s\n    enabledstate = enabled\n/admin1-> ' "$(hostname)" ;;
    exit) exit 0 ;;
    *) printf 'COMMAND NOT RECOGNIZED\n/admin1-> ' ;;
  esac
done
