/*
 * Static fields holding process-wide state that any code may read or replace.
 */
using System;
using System.Text.RegularExpressions;

public static class TridigitalGlobals
{
    public static string nextCipherWord;
    public static string[] solutionArray;
    public static ValueType[] cipherWordsIndex;
    public static Regex rx;
}
