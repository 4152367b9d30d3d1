using System;
using System.Runtime.InteropServices;

namespace CryptoCrack
{
internal partial class Module1
{
    /// <summary>
    /// Turns a keyword into a column order for a period-based transposition. Each column gets the
    /// digit of its keyword letter's rank, so sortedColumnOrder[col] runs from '1' upward. For
    /// example, with "cab" (period 3) the output is "312". Period comes from offset 4 of the
    /// object, and keyword must have at least period characters.
    /// </summary>
    internal static unsafe void zeg(CPeriodicGromark* c, sbyte* sortedColumnOrder, sbyte* keyword)
    {
        int period = *(int*)((byte*)c + 4);
        sbyte* letters = (sbyte*)allocateMemory((uint)(period + 1));
        uint count = (uint)(period + 1);
        uint size;
        // The element count is multiplied by 4 for int entries. Past 2^30 the product would wrap,
        // so the size saturates to uint.MaxValue and the allocation fails instead of coming back
        // too small.
        if (count <= 1073741823u)
        {
            size = count << 2;
        }
        else
        {
            size = uint.MaxValue;
        }
        int* order = (int*)allocateMemory(size);
        for (int i = 0; i < period; i++)
        {
            order[i] = i;
            letters[i] = keyword[i];
        }
        // Bubble sort keeps equal letters in keyword order, so a repeated letter ranks its
        // leftmost column first.
        for (int pass = 1; pass < period; pass++)
        {
            for (int k = 0; k < period - pass; k++)
            {
                sbyte left = letters[k];
                sbyte right = letters[k + 1];
                if (left > right)
                {
                    sbyte letter = left;
                    letters[k] = right;
                    letters[k + 1] = letter;
                    int column = order[k];
                    order[k] = order[k + 1];
                    order[k + 1] = column;
                }
            }
        }
        for (int m = 0; m < period; m++)
        {
            // 49 is '1'. Ranks above 9 run on past '9' into ':' , ';' and so on, so readers must
            // treat each character as '1' plus its rank and not as a decimal digit.
            sortedColumnOrder[order[m]] = (sbyte)(m + 49);
        }
        // Null-terminates the output so it can be used as a C string. The buffer needs period+1
        // bytes.
        sortedColumnOrder[period] = 0;
        freeMemory(order);
        freeMemory(letters);
    }

    internal static void zes()
    {
        beo = 0;
    }
    internal static void zet()
    {
        bem = 0;
    }
    internal static void zeu()
    {
        bek = 0;
    }
    internal static void zev()
    {
        bjw = 0;
    }
    internal static void zex()
    {
        bjs = 0;
    }
    internal static void zez()
    {
        bjo = 0;
    }
    internal static void zfb()
    {
        bjk = 0;
    }
    internal static unsafe long zrh(long* _Time)
    {
        return _time64(_Time);
    }

    internal static void zri()
    {
        cpf = double.PositiveInfinity;
    }
    internal static void zrj()
    {
        cpd = cpf;
    }
    internal static void zrk()
    {
    }
    internal static void zrl()
    {
    }

    internal static void zsa()
    {
        cox = false;
    }
    internal static void zsb()
    {
        cov = false;
    }
    internal static void zsc()
    {
        cot = -1;
    }
    internal static void zsd()
    {
        cor = 26;
    }
    internal static unsafe CPhillips* zse(CPhillips* c)
    {
        return c;
    }
    internal static unsafe void zsf(CPhillips* c)
    {
    }

    /// <summary>
    /// Builds seven rearranged 30-character squares from the base square at offset 16. Each base
    /// row is 5 characters, at offsets 16, 21, 26, 31 and 36, and the squares are stored 30 bytes
    /// apart from offset 56. Each square is the base rows in a different order, followed by a
    /// terminator at offset +25.
    /// </summary>
    internal static unsafe void zsl(CPhillips* c)
    {
        sbyte* b = (sbyte*)c;
        int k;
        // strcpy_s stops at the base square's terminator, so it needs a null byte within the first
        // 30 bytes at offset 16, or it fails.
        strcpy_s(b + 56, 30u, b + 16);

        // This square is rows 2,1,3,4,5, where 1 is the base square's first row. The next three
        // squares are rows 2,3,1,4,5, then 2,3,4,1,5, then the base square unchanged.
        for (k = 0; k < 5; k++) b[86 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[91 + k] = b[16 + k];
        for (k = 0; k < 15; k++) b[96 + k] = b[26 + k];
        b[111] = 0;

        for (k = 0; k < 5; k++) b[116 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[121 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[126 + k] = b[16 + k];
        for (k = 0; k < 10; k++) b[131 + k] = b[31 + k];
        b[141] = 0;

        for (k = 0; k < 15; k++) b[146 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[161 + k] = b[16 + k];
        for (k = 0; k < 5; k++) b[166 + k] = b[36 + k];
        b[171] = 0;

        strcpy_s(b + 176, 30u, b + 16);
        b[201] = 0;

        // This square is rows 3,2,4,5,1, and the next is rows 3,4,2,5,1.
        for (k = 0; k < 5; k++) b[206 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[211 + k] = b[21 + k];
        for (k = 0; k < 10; k++) b[216 + k] = b[31 + k];
        for (k = 0; k < 5; k++) b[226 + k] = b[16 + k];
        b[231] = 0;

        for (k = 0; k < 10; k++) b[236 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[246 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[251 + k] = b[36 + k];
        for (k = 0; k < 5; k++) b[256 + k] = b[16 + k];
        b[261] = 0;

        // The last square copies the first rearranged square at offset 86, so it must run after
        // that square is built.
        strcpy_s(b + 266, 30u, b + 86);
        b[291] = 0;
    }

    internal static void ztb()
    {
        beo = 0;
    }
    internal static void ztc()
    {
        bem = 0;
    }
    internal static void ztd()
    {
        bek = 0;
    }
    internal static void zte()
    {
        bjw = 0;
    }
    internal static void ztg()
    {
        bjs = 0;
    }
    internal static void zti()
    {
        bjo = 0;
    }
    internal static void ztk()
    {
        bjk = 0;
    }

    internal static unsafe long aafq(long* _Time)
    {
        return _time64(_Time);
    }

    internal static void aafr()
    {
        cpv = double.PositiveInfinity;
    }
    internal static void aafs()
    {
        cpt = cpv;
    }
    internal static void aaft()
    {
    }
    internal static void aafu()
    {
    }

    internal static void aagj()
    {
        cpn = false;
    }
    internal static void aagk()
    {
        cpl = false;
    }
    internal static void aagl()
    {
        cpj = -1;
    }
    internal static void aagm()
    {
        cph = 26;
    }
    internal static unsafe CPlayfair* aagn(CPlayfair* c)
    {
        return c;
    }
    internal static unsafe void aago(CPlayfair* c)
    {
    }

    /// <summary>
    /// Copies only the letters of plain into the buffer pointed to at offset 16, then
    /// null-terminates it. An empty input gives an empty string. The buffer must hold the letter
    /// count plus one.
    /// </summary>
    internal static unsafe void aagt(CPlayfair* c, sbyte* plain)
    {
        sbyte* source = plain;
        sbyte* target = (sbyte*)*(int*)((byte*)c + 16);
        if (*plain != 0)
        {
            do
            {
                if (isalpha(*source) != 0)
                {
                    *target = *source;
                    target++;
                }
                source++;
            } while (*source != 0);
        }
        *target = 0;
    }

    internal static void aahe()
    {
        beo = 0;
    }
    internal static void aahf()
    {
        bem = 0;
    }
    internal static void aahg()
    {
        bek = 0;
    }
    internal static void aahh()
    {
        bjw = 0;
    }
    internal static void aahj()
    {
        bjs = 0;
    }
    internal static void aahl()
    {
        bjo = 0;
    }
    internal static void aahn()
    {
        bjk = 0;
    }

    internal static void aatt()
    {
        cql = double.PositiveInfinity;
    }
    internal static void aatu()
    {
        cqj = cql;
    }
    internal static void aatv()
    {

    }
    internal static void aatw()
    {

    }

    internal static void aaul()
    {
        cqd = false;
    }
    internal static void aaum()
    {
        cqb = false;
    }
    internal static void aaun()
    {
        cpz = -1;
    }
    internal static void aauo()
    {
        cpx = 26;
    }
    internal static unsafe CPollux* aaup(CPollux* c)
    {
        return c;
    }
    internal static unsafe void aauq(CPollux* c)
    {
    }
    /// <summary>
    /// The Pollux keyword maps the digits 1234567890 to symbols, so it must be exactly 10
    /// characters, each '.', '-' or 'x' in either case. Nothing is left once those are removed,
    /// which is the validity test.
    /// </summary>
    internal static unsafe void aaus(CPollux* c, string userKeyword, sbyte* cipher)
    {
        if (userKeyword.Length == 10)
        {
            string by = string.Copy(userKeyword.ToLower());
            by = by.Replace(".", "");
            by = by.Replace("-", "");
            by = by.Replace("x", "");
            if (string.IsNullOrEmpty(by))
            {
                CryptoCrack.Options.getDefaultLowerCasePlaintext();
                // The ANSI copy in unmanaged memory is owned here and freed after the solve
                // returns, so aaut must not keep the pointer.
                IntPtr buffer = Marshal.StringToHGlobalAnsi(userKeyword.ToLower());
                sbyte* keyword = (sbyte*)buffer.ToPointer();
                aaut(c, keyword, cipher);
                setProgressValue(1);
                System.Windows.Forms.Application.DoEvents();
                var ptr = new IntPtr((void*)keyword);
                Marshal.FreeHGlobal(ptr);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Keyword '" + userKeyword + "' not valid.\nKeyword must contain only .-x characters\nrepresenting the numbers 1234567890.", "Pollux Solver", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        else
        {
            System.Windows.Forms.MessageBox.Show("Keyword '" + userKeyword + "' not valid.\nKeyword must contain 10 characters\nrepresenting the numbers 1234567890.", "Pollux Solver", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Same letter-only filter as aagt, but from the text at offset 16 into the buffer at offset
    /// 20.
    /// </summary>
    internal static unsafe void aauu(CPollux* c)
    {
        sbyte* source = (sbyte*)*(int*)((byte*)c + 16);
        sbyte* target = (sbyte*)*(int*)((byte*)c + 20);
        sbyte letter = *source;
        if (letter != 0)
        {
            do
            {
                if (isalpha(letter) != 0)
                {
                    *target = *source;
                    target++;
                }
                source++;
                letter = *source;
            } while (letter != 0);
        }
        *target = 0;
    }

    internal static void aavf()
    {
        beo = 0;
    }
    internal static void aavg()
    {
        bem = 0;
    }
    internal static void aavh()
    {
        bek = 0;
    }
    internal static void abgo()
    {
        crf = double.PositiveInfinity;
    }
    internal static void abgp()
    {
        crd = crf;
    }
    internal static void abgq()
    {
    }
    internal static void abgr()
    {
    }

    internal static void abhg()
    {
        cqx = false;
    }
    internal static void abhh()
    {
        cqv = false;
    }
    internal static void abhi()
    {
        cqt = -1;
    }
    internal static void abhj()
    {
        cqr = 26;
    }
    internal static unsafe CPortax* abhk(CPortax* c)
    {
        return c;
    }
    internal static unsafe void abhl(CPortax* c)
    {

    }

    /// <summary>
    /// Sets up the Portax solve: a lowercase ANSI cipher, a plaintext buffer of length+1 bytes and
    /// a 100-byte work area, all stored in the object as 32-bit pointers. All three are released
    /// here after the solve, so the object's pointers dangle afterwards.
    /// </summary>
    internal static unsafe void abhm(CPortax* c, string originalCipher, int period, string userKeyword)
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(originalCipher.ToLower());
        sbyte* cipher = (sbyte*)buffer.ToPointer();
        sbyte* end = cipher;
        while (*end != 0)
        {
            end++;
        }

        int length = (int)(end - cipher);
        *(int*)c = length;
        sbyte* plain = (sbyte*)allocateMemory((uint)(length + 1));
        sbyte* work = (sbyte*)allocateMemory(100u);
        beginSolve();
        *(bool*)((byte*)c + 36) = CryptoCrack.Options.getDefaultLowerCasePlaintext();
        *(int*)((byte*)c + 24) = (int)cipher;
        *(int*)((byte*)c + 28) = (int)plain;
        *(int*)((byte*)c + 32) = (int)work;
        *(int*)((byte*)c + 20) = 0;
        // An empty keyword means the key is searched for. isDictionarySearch picks between the two search
        // routes. A supplied keyword is validated by checkValidCharacters and then applied directly, and offset 20
        // is set to 1 to mark a keyed decrypt.
        if (userKeyword.Length == 0)
        {
            if (isDictionarySearch())
            {
                abht(c, cipher, period);
            }
            else
            {
                abhn(c, period);
            }
        }
        else if (checkValidCharacters(userKeyword, 1))
        {
            abhs(c, cipher, userKeyword);
            *(int*)((byte*)c + 20) = 1;
            setProgressValue(1);
        }
        endSolve();
        var ptr = new IntPtr((void*)cipher);
        Marshal.FreeHGlobal(ptr);
        freeMemory(plain);
        freeMemory(work);
    }
    internal static void abie()
    {
        beo = 0;
    }
    internal static void abif()
    {
        bem = 0;
    }
    internal static void abig()
    {
        bek = 0;
    }
    internal static void abih()
    {
        bjw = 0;
    }
    internal static void abij()
    {
        bjs = 0;
    }
    internal static void abil()
    {
        bjo = 0;
    }
    internal static void abin()
    {
        bjk = 0;
    }

    internal static void abut()
    {
        crv = double.PositiveInfinity;
    }
    internal static void abuu()
    {
        crt = crv;
    }
    internal static void abuv()
    {
    }
    internal static void abuw()
    {
    }

    internal static void abvl()
    {
        crn = false;
    }
    internal static void abvm()
    {
        crl = false;
    }
    internal static void abvn()
    {
        crj = -1;
    }
    internal static void abvo()
    {
        crh = 26;
    }
    internal static unsafe CProgressiveKey* abvp(CProgressiveKey* c)
    {
        return c;
    }
    internal static unsafe void abvq(CProgressiveKey* c)
    {
    }

    internal static void abwi()
    {
        beo = 0;
    }
    internal static void abwj()
    {
        bem = 0;
    }
    internal static void abwk()
    {
        bek = 0;
    }
    internal static void abwl()
    {
        bjw = 0;
    }
    internal static void abwn()
    {
        bjs = 0;
    }
    internal static void abwp()
    {
        bjo = 0;
    }
    internal static void abwr()
    {
        bjk = 0;
    }

    internal static unsafe long acix(long* _Time)
    {
        return _time64(_Time);
    }
    internal static void aciy()
    {
        csm = double.PositiveInfinity;
    }

    internal static void aciz()
    {
        csk = csm;
    }
    internal static void acja()
    {
    }
    internal static void acjb()
    {
    }

    internal static void acjq()
    {
        cse = false;
    }
    internal static void acjr()
    {
        csc = false;
    }
    internal static void acjs()
    {
        csa = -1;
    }
    internal static void acjt()
    {
        cry = 26;
    }

    internal static unsafe int ackb(a.jv* _String)
    {
        return _strupr_s((sbyte*)_String, 30u);
    }
    internal static void ackf()
    {
        beo = 0;
    }

    internal static void ackg()
    {
        bem = 0;
    }
    internal static void ackh()
    {
        bek = 0;
    }

    internal static unsafe long acvo(long* _Time)
    {
        return _time64(_Time);
    }
    internal static void acvp()
    {
        ctd = double.PositiveInfinity;
    }
    internal static void acvq()
    {
        ctb = ctd;
    }
    internal static void acvr()
    {
    }
    internal static void acvs()
    {
    }

    internal static void acwh()
    {
        csv = false;
    }
    internal static void acwi()
    {
        cst = false;
    }
    internal static void acwj()
    {
        csr = -1;
    }
    internal static void acwk()
    {
        csp = 26;
    }
    internal static unsafe CRagbaby* acwl(CRagbaby* c)
    {
        return c;
    }
    internal static unsafe void acwm(CRagbaby* c)
    {

    }

    internal static void acxc()
    {
        beo = 0;
    }

    internal static void acxd()
    {
        bem = 0;
    }
    internal static void acxe()
    {
        bek = 0;
    }
    internal static void acxf()
    {
        bjw = 0;
    }
    internal static void acxh()
    {
        bjs = 0;
    }
    internal static void acxj()
    {
        bjo = 0;
    }
    internal static void acxl()
    {
        bjk = 0;
    }

    internal static void adjr()
    {
        ctu = double.PositiveInfinity;
    }
    internal static void adjs()
    {
        cts = ctu;
    }
    internal static void adjt()
    {
    }
    internal static void adju()
    {
    }

    internal static void adkj()
    {
        ctm = false;
    }
    internal static void adkk()
    {
        ctk = false;
    }
    internal static void adkl()
    {
        cti = -1;
    }
    internal static void adkm()
    {
        ctg = 26;
    }
    internal static unsafe CRailfence* adkn(CRailfence* c)
    {
        return c;
    }
    internal static unsafe void adko(CRailfence* c)
    {

    }

    internal static void adla()
    {
        beo = 0;
    }
    internal static void adlb()
    {
        bem = 0;
    }

    internal static void adlc()
    {
        bek = 0;
    }

    internal static void adwj()
    {
        cun = double.PositiveInfinity;
    }
    internal static void adwk()
    {
        cul = cun;
    }
    internal static void adwl()
    {
    }
    internal static void adwm()
    {
    }

    internal static void adxb()
    {
        cuf = false;
    }
    internal static void adxc()
    {
        cud = false;
    }
    internal static void adxd()
    {
        cub = -1;
    }
    internal static void adxe()
    {
        ctz = 26;
    }
    internal static void adxf()
    {
        ctx = 32;
    }
    internal static unsafe CRedefence* adxg(CRedefence* c)
    {
        return c;
    }
    internal static unsafe void adxh(CRedefence* c)
    {

    }
    /// <summary>
    /// Sums the fixed key counts for each rail count from 3 to 10 that lies within [minRails,
    /// maxRails]. For example, 3..5 gives 24+144+960 = 1128. Rail counts outside 3..10 add nothing,
    /// and an empty or inverted range gives 0. The full 3..10 total is 71,803,704, which fits in an
    /// int.
    /// </summary>
    internal static unsafe int adxl(CRedefence* c, int minRails, int maxRails)
    {
        int total = 0;
        if (minRails <= 3)
        {
            int count;
            if (maxRails < 3)
            {
                count = total;
            }
            else
            {
                count = 24;
            }
            total = count;
        }
        if (minRails <= 4 && maxRails >= 4)
        {
            total += 144;
        }
        if (minRails <= 5 && maxRails >= 5)
        {
            total += 960;
        }
        if (minRails <= 6 && maxRails >= 6)
        {
            total += 7200;
        }
        if (minRails <= 7 && maxRails >= 7)
        {
            total += 60480;
        }
        if (minRails <= 8 && maxRails >= 8)
        {
            total += 564480;
        }
        if (minRails <= 9 && maxRails >= 9)
        {
            total += 5806080;
        }
        if (minRails <= 10 && maxRails >= 10)
        {
            total += 65318400;
        }
        return total;
    }

    internal static void adxx()
    {
        beo = 0;
    }
    internal static void adxy()
    {
        bem = 0;
    }

    internal static void adxz()
    {
        bek = 0;
    }
    internal static unsafe void adya(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        adyb(_First, _Last, (int)(_Last - _First), _Pred);
    }
    internal static unsafe std.pair* adyc(std.pair* c, sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        // Three-way partition around the median of first, middle and last: on return, [pFirst,
        // pLast) holds every element equal to the pivot, everything before it compares less and
        // everything after compares greater. The caller recurses only on the two outer ranges, so
        // runs of equal bytes are never revisited.
        sbyte* mid = _First + (_Last - _First) / 2;
        adyg(_First, mid, _Last - 1, _Pred);
        sbyte* pFirst = mid;
        sbyte* pLast = mid + 1;
        sbyte temp;

        // Widen the equal run leftwards over neighbours equal to the middle element; equality is
        // tested as neither less nor greater, the same test the predicate-based sort uses.
        while (_First < pFirst)
        {
            sbyte previous = *(pFirst - 1);
            sbyte current = *pFirst;
            if (previous < current || current < previous)
            {
                break;
            }
            pFirst--;
        }

        while (pLast < _Last)
        {
            sbyte next = *pLast;
            if (next < *pFirst || *pFirst < next)
            {
                break;
            }
            pLast++;
        }

        // gFirst scans right from the equal run looking for a smaller element, and gLast scans
        // left looking for a larger one. Equal elements met on the way are swapped into the
        // growing run at pLast or pFirst.
        sbyte* gFirst = pLast;
        sbyte* gLast = pFirst;
        while (true)
        {
            for (; gFirst < _Last; gFirst++)
            {
                sbyte pivot = *pFirst;
                sbyte value = *gFirst;
                if (!(pivot < value))
                {
                    if (value < pivot)
                    {
                        break;
                    }
                    sbyte* old = pLast;
                    pLast++;
                    if (old != gFirst)
                    {
                        temp = *(pLast - 1);
                        *(pLast - 1) = value;
                        *gFirst = temp;
                    }
                }
            }

            for (; _First < gLast; gLast--)
            {
                sbyte value = *(gLast - 1);
                sbyte pivot = *pFirst;
                if (!(value < pivot))
                {
                    if (pivot < value)
                    {
                        break;
                    }
                    pFirst--;
                    if (pFirst != gLast - 1)
                    {
                        temp = *pFirst;
                        *pFirst = value;
                        *(gLast - 1) = temp;
                    }
                }
            }

            // The left side is exhausted, so the smaller element at gFirst cannot be swapped
            // leftwards directly. Rotate it round the equal run instead: the run shifts one place
            // right and the element lands just before it.
            if (gLast == _First)
            {
                if (gFirst == _Last)
                {
                    break;
                }
                if (pLast != gFirst)
                {
                    temp = *pFirst;
                    *pFirst = *pLast;
                    *pLast = temp;
                }
                pLast++;
                temp = *pFirst;
                *pFirst = *gFirst;
                *gFirst = temp;
                pFirst++;
                gFirst++;
            }
            else if (gFirst == _Last)
            {
                gLast--;
                pFirst--;
                if (gLast != pFirst)
                {
                    temp = *gLast;
                    *gLast = *pFirst;
                    *pFirst = temp;
                }
                pLast--;
                temp = *pFirst;
                *pFirst = *pLast;
                *pLast = temp;
            }
            else
            {
                gLast--;
                temp = *gFirst;
                *gFirst = *gLast;
                *gLast = temp;
                gFirst++;
            }
        }
        *(int*)c = (int)pFirst;
        *(int*)((byte*)c + 4) = (int)pLast;
        return c;
    }

    /// <summary>
    /// Repeatedly calls adyp on a range that shrinks from the end, down to two elements. A range of
    /// 0 or 1 element is left untouched.
    /// </summary>
    internal static unsafe void adye(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        std.less pred = _Pred;
        sbyte* last = _Last;
        int count = (int)(_Last - _First);
        if (1 < count)
        {
            int remaining = count;
            do
            {
                adyp(_First, last, pred);
                last--;
                remaining -= 1;
            } while (remaining > 1);
        }
    }
    internal static unsafe void adyf(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        adym(_First, _Last, _Pred, null);
    }
}
}
