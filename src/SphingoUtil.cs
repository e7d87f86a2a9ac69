/*
 * Static helpers for IPv4 addresses, byte order, text encodings, 4-byte alignment and Sphingo
 * error checks, plus a singleton that holds a domain-to-IP table. The constructor registers itself
 * as the instance that ConvertDomainToIp reads, so one must be created before that lookup runs.
 * Destroy clears the table but keeps the instance registered. IP values are handled as UInt32 in
 * two orders: "Nbo" values keep the first octet in the low byte, and "Hbo" values are the same
 * number byte-swapped on a little-endian host.
 */
using System.Net;
using System.Text;
using System;
using SphingoForUnity;

public unsafe class SphingoUtil
{
    #region スタティック変数
    /// <summary>
    /// This holds the most recently constructed instance, because every constructor call overwrites
    /// it.
    /// </summary>
    private static SphingoUtil s_instance;
    #endregion

    #region メンバ変数
    public SpDomainToIp[] m_domainToIp;
    #endregion


    public SphingoUtil(SpDomainToIp[] domainToIp)
    {
        s_instance = this;
        m_domainToIp = domainToIp;
    }

    //　シングルトンの仕組み
    public static SphingoUtil instance
    {
        get
        {
            return s_instance;
        }
    }

    /// <summary>
    /// After this call ConvertDomainToIp passes a null array to Array.Find, which throws an
    /// ArgumentNullException.
    /// </summary>
    public void Destroy()
    {
        m_domainToIp = null;
    }

    // ローカルIPアドレスの取得
    // 1.ローカルホスト名の取得
    // 2.IPアドレスの配列を取得し、ループバック以外の1つ目を返す
    public static UInt32 GetOwnIpNboAddr()
    {
        // This call is outside the try, so its exceptions reach the caller instead of producing 0.
        string hostName = Dns.GetHostName();
        SphingoDebug.Log("Local hostname: " + hostName);
        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(hostName);
            foreach (IPAddress address in addresses)
            {
                // ループバックは除外
                if (IPAddress.IsLoopback(address))
                    continue;

                // Only IPv4 addresses are accepted, because the result must fit in a UInt32.
                if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    continue;

                SphingoDebug.Log("IP Address: " + address.ToString());
                // The first non-loopback IPv4 address in DNS order is returned.
                return ConvertIPAddressToUInt32(address);
            }
        }
        catch (System.SystemException e)
        {
            SphingoDebug.LogError("Dns.GetHostAddresses(): " + e.Message);
            // Both failure paths return 0, which the caller sees as address 0.0.0.0.
            return 0;
        }

        SphingoDebug.LogError("IP Address is not found.");
        return 0;
    }

    // IPアドレス関連
    // Network Byte Orderで表現される unsigned int型のIPアドレスへと変換
    public static UInt32 ConvertIPAddressStringToNboUInt32(string ipAddrStr)
    {
        return ConvertIPAddressToUInt32(IPAddress.Parse(ipAddrStr));
    }

    // Host Byte Orderで表現される unsigned int型のIPアドレスへと変換
    public static UInt32 ConvertIPAddressStringToHboUInt32(string ipAddrStr)
    {
        // On a little-endian host the swap turns 0x0101A8C0 into 0xC0A80101, so the first octet
        // ends up in the high byte.
        UInt32 netOrderAddr = ConvertIPAddressToUInt32(IPAddress.Parse(ipAddrStr));
        return ConvertNetworkToHostOrderUInt32(netOrderAddr);
    }

    // IPAddress型からNetwork Byte Orderで表現される unsigned int型のIPアドレスへと変換
    public static UInt32 ConvertIPAddressToUInt32(IPAddress ipAddr)
    {
        byte[] addrArray = ipAddr.GetAddressBytes();

        UInt32 addrUInt = (	(UInt32)addrArray[0])
                        | (	(UInt32)addrArray[1] << 8)
                        | (	(UInt32)addrArray[2] << 16)
                        | (	(UInt32)addrArray[3] << 24);

        return addrUInt;
    }

    // Network Byte Order で表現される unsigned int型のIPアドレスを
    // IP表記（　10.1.1.1 ）で表記された文字列に変換
    public static string ConvertIPAddressNboUInt32ToString(UInt32 addr)
    {
        IPAddress ipAddress = new IPAddress(addr);
        return ipAddress.ToString();
    }

    // Host Byte Order で表現される unsigned int型のIPアドレスを
    // IP表記（　10.1.1.1 ）で表記された文字列に変換
    public static string ConvertIPAddressHboUInt32ToString(UInt32 addr)
    {
        // The value is swapped back into the low-byte-first layout first, because the IPAddress
        // constructor expects that layout.
        addr = ConvertHostToNetworkOrderUInt32(addr);
        IPAddress ipAddress = new IPAddress(addr);
        return ipAddress.ToString();
    }

    // 文字列ユーティリティ関連
    // Unicode配列で格納されている文字列を、
    // UTF-8のbyte配列に変換する
    public static byte[] ConvertUTF16toUTF8bytes(string srcStr)
    {
        return Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(srcStr));
    }



    // Unicode配列で格納されている文字列を、
    // UTF-8のstring型に変換する
    public static string ConvertUTF16toUTF8(string srcStr)
    {
        // Encoding to UTF-8 and decoding again returns a UTF-16 .NET string, so for well-formed
        // text the result equals the input.
        byte[] bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(srcStr));

        return Encoding.UTF8.GetString(bytes);
    }


    // Unicode配列で格納されている文字列を、
    // US-ASCIIのstring型に変換する
    public static string ConvertUTF16toASCII(string srcStr)
    {
        // Encoding.ASCII replaces every non-ASCII character with '?', so "café" becomes "caf?".
        byte[] bytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, Encoding.Unicode.GetBytes(srcStr));

        return Encoding.ASCII.GetString(bytes);
    }


    // US-ASCIIで格納されている文字列を、
    // Unicode（UTF-16）のstring型に変換する
    public static string ConvertASCIItoUTF16(string srcStr)
    {
        // Non-ASCII characters are already replaced by '?' in GetBytes, before any conversion
        // happens.
        byte[] bytes = Encoding.Convert(Encoding.ASCII, Encoding.Unicode, Encoding.ASCII.GetBytes(srcStr));

        return Encoding.Unicode.GetString(bytes);
    }


    // UTF-8で格納されている文字列を、
    // UTF-16（Unicode）のbyte配列に変換する
    public static byte[] ConvertUTF8toUTF16bytes(string srcStr)
    {
        // Encoding.Unicode is little-endian UTF-16, so "A" becomes the two bytes 0x41 0x00.
        return Encoding.Convert(Encoding.UTF8, Encoding.Unicode, Encoding.UTF8.GetBytes(srcStr));
    }


    // UTF-8で格納されている文字列を、
    // UTF-16（Unicode）のstring型に変換する
    public static string ConvertUTF8toUTF16(string srcStr)
    {

        byte[] bytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, Encoding.UTF8.GetBytes(srcStr));

        return Encoding.Unicode.GetString(bytes);
    }


    // UTF-8で格納された sbyte* の文字列をstringに変換
    public static string ConvertUtf8SBytesToString(sbyte* charArray, int length)
    {
        // Here length is a byte count, not a character count, and the pointer must cover at least
        // that many bytes.
        return new string(charArray, 0, length, System.Text.Encoding.UTF8);
    }

    public static string ConvertUtf16SBytesToString(sbyte* charArray, int length)
    {
        // This decodes as little-endian UTF-16, so length counts bytes at two per code unit; for
        // example, 6 bytes give 3 characters.
        return new string(charArray, 0, length, System.Text.Encoding.Unicode);
    }


    /// <summary>
    /// Casting through the signed type keeps the bit pattern. The swap happens only on
    /// little-endian hosts, so 0x0102 as UInt16 becomes 0x0201 there, and big-endian hosts get the
    /// value unchanged.
    /// </summary>
    public static UInt64 ConvertHostToNetworkOrderUInt64(UInt64 value)
    {
        return (UInt64)IPAddress.HostToNetworkOrder((Int64)value);
    }

    public static UInt32 ConvertHostToNetworkOrderUInt32(UInt32 value)
    {
        return (UInt32)IPAddress.HostToNetworkOrder((Int32)value);
    }

    public static UInt16 ConvertHostToNetworkOrderUInt16(UInt16 value)
    {
        return (UInt16)IPAddress.HostToNetworkOrder((Int16)value);
    }

    public static Int64 ConvertHostToNetworkOrderInt64(Int64 value)
    {
        return IPAddress.HostToNetworkOrder(value);
    }

    public static Int32 ConvertHostToNetworkOrderInt32(Int32 value)
    {
        return IPAddress.HostToNetworkOrder(value);
    }

    public static Int16 ConvertHostToNetworkOrderInt16(Int16 value)
    {
        return IPAddress.HostToNetworkOrder(value);
    }

    /// <summary>
    /// Byte swapping is its own inverse, so these network-to-host helpers perform the same
    /// operation as the host-to-network ones above.
    /// </summary>
    public static UInt64 ConvertNetworkToHostOrderUInt64(UInt64 value)
    {
        return (UInt64)IPAddress.NetworkToHostOrder((Int64)value);
    }

    public static UInt32 ConvertNetworkToHostOrderUInt32(UInt32 value)
    {
        return (UInt32)IPAddress.NetworkToHostOrder((Int32)value);
    }

    public static UInt16 ConvertNetworkToHostOrderUInt16(UInt16 value)
    {
        return (UInt16)IPAddress.NetworkToHostOrder((Int16)value);
    }

    public static Int64 ConvertNetworkToHostOrderInt64(Int64 value)
    {
        return IPAddress.NetworkToHostOrder(value);
    }

    public static Int32 ConvertNetworkToHostOrderInt32(Int32 value)
    {
        return IPAddress.NetworkToHostOrder(value);
    }

    public static Int16 ConvertNetworkToHostOrderInt16(Int16 value)
    {
        return IPAddress.NetworkToHostOrder(value);
    }


    // 4バイト境界計算
    public static UInt32 Boundary4(uint value)
    {
        // This rounds up to a multiple of 4: 5 gives 8, 8 stays 8 and 0 stays 0. Values above
        // 4294967292 overflow when 3 is added and give 0.
        return ((value + 3) / 4) * 4;
    }

    // Sphingo.dllの最終エラーを確認する
    // ILLEGAL_HANDLEの場合にfalseを返す
    public static bool CheckSphingoLastError()
    {
        // Only ILLEGAL_HANDLE yields false; any other error code, including none, yields true.
        SPE_ERRCODE lastErr = SphingoApi.spGetLastErr();
        if (lastErr == SPE_ERRCODE.ILLEGAL_HANDLE)
        {
            return false;
        }

        return true;
    }


    // Sphingo.dllの最終エラーをエラーログに表示する
    public static void PrintSphingoLastError(string funcName)
    {
        // This reads whatever error the library recorded last, so it must be called straight after
        // the failing call.
        SPE_ERRCODE lastErr = SphingoApi.spGetLastErr();
        SphingoDebug.LogError(funcName + " : " + lastErr.ToString());
    }

    // Domain名をIPアドレスに変換する
    // 対応が登録されていない場合はそのまま返す
    public static string ConvertDomainToIp(string domain)
    {
        // Array.Find returns the first entry whose domain matches exactly. This needs a
        // constructed instance with a non-null table, and it returns the input unchanged when
        // nothing matches.
        SpDomainToIp find = Array.Find(s_instance.m_domainToIp, (SpDomainToIp a) => { return a.domain.Equals(domain); });

        return find == null ? domain : find.ipStr;
    }

    private void OnDestroy()
    {
        // The singleton is cleared only if it still points to this object, so a newer instance
        // stays registered.
        if (s_instance != this)
        {
            return;
        }

        s_instance = null;
    }
}
