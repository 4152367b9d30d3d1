#!/usr/bin/env bash
# Writes the dictionary that the solvers read, <folder>/NonPat<N>.txt and <folder>/Patt<N>.txt, from a word
# list: one word of N upper-case letters a line, sorted, CRLF after every line. NonPat holds the words with
# no repeated letter, Patt the words with one. Usage: MakeDictionary.sh WORDLIST FOLDER
set -e
mkdir -p "$2"
rm -f "$2"/NonPat*.txt "$2"/Patt*.txt
grep -E '^[a-z]+$' "$1" | tr a-z A-Z | LC_ALL=C sort -u | awk -v dir="$2" '{
  pattern = 0
  for (i = 2; i <= length($0); i++) if (index(substr($0, 1, i - 1), substr($0, i, 1))) { pattern = 1; break }
  printf "%s\r\n", $0 > (dir "/" (pattern ? "Patt" : "NonPat") length($0) ".txt")
}'
