// Stand-in for the C runtime and C++ library that the code calls as members of Module1.
// It is outside code that cannot be had here: a small working replacement with only the called members,
// each behaving like its C counterpart in the "C" locale.
using System;
using System.Runtime.InteropServices;

namespace CryptoCrack
{
	internal unsafe partial class Module1
	{
		internal static int strcpy_s(sbyte* dest, uint size, sbyte* source)
		{
			uint i = 0;
			// memmove semantics: the callers shift a string left inside its own buffer
			for (; i < size && source[i] != 0; i++)
				dest[i] = source[i];
			if (i == size)
			{
				if (size > 0)
					*dest = 0;
				return 34;
			}
			dest[i] = 0;
			return 0;
		}

		internal static int _strlwr_s(sbyte* text, uint size)
		{
			for (uint i = 0; i < size && text[i] != 0; i++)
				if (text[i] >= 'A' && text[i] <= 'Z')
					text[i] += 32;
			return 0;
		}

		internal static int _strupr_s(sbyte* text, uint size)
		{
			for (uint i = 0; i < size && text[i] != 0; i++)
				text[i] = (sbyte)toupper(text[i]);
			return 0;
		}

		internal static int isalpha(int c)
		{
			return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') ? 1 : 0;
		}

		internal static int isdigit(int c)
		{
			return c >= '0' && c <= '9' ? 1 : 0;
		}

		internal static int toupper(int c)
		{
			return c >= 'a' && c <= 'z' ? c - 32 : c;
		}

		internal static void* memmove(void* dest, void* source, uint count)
		{
			Buffer.MemoryCopy(source, dest, count, count);
			return dest;
		}

		internal static double ldexp(double x, int exponent)
		{
			return x * Math.Pow(2.0, exponent);
		}

		internal static long _time64(long* time)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (time != null)
				*time = now;
			return now;
		}

		/// <summary>strchr: the first occurrence of c in text (its terminator included), else null.</summary>
		internal static sbyte* strchr(sbyte* text, int c)
		{
			for (; ; text++)
			{
				if (*text == (sbyte)c)
					return text;
				if (*text == 0)
					return null;
			}
		}

		/// <summary>strstr: the first occurrence of pattern in text, else null.</summary>
		internal static sbyte* strstr(sbyte* text, sbyte* pattern)
		{
			for (; ; text++)
			{
				int i = 0;
				while (pattern[i] != 0 && text[i] == pattern[i])
					i++;
				if (pattern[i] == 0)
					return text;
				if (*text == 0)
					return null;
			}
		}
	}

	// C++ library types: placeholders, only named by code that nothing reaches.
	internal static class std
	{
		internal struct less { }
		internal struct pair { }
		internal struct _Scalar_ptr_iterator_tag { }
		internal struct ios_base { }
	}
}
