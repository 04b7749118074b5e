using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Address of the visitor of the current request.
    /// </summary>
    public class UserIPAddress
    {
        /// <summary>
        /// Physical path of the QQWry IP database.
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// First address of X-Forwarded-For, else the address of the connection.
        /// </summary>
        public string GetIP()
        {
            HttpRequest request = HttpContext.Current.Request;
            string forwardedFor = request.Headers["X-Forwarded-For"];
            if (!string.IsNullOrEmpty(forwardedFor))
            {
                return forwardedFor.Split(',')[0].Trim();
            }
            return request.UserHostAddress;
        }

        /// <summary>
        /// Location of the visitor's address in the QQWry database at DataPath (country and area, e.g. "本机地址" for loopback).
        /// </summary>
        public string IPLocation()
        {
            // Binary search of the index (7-byte records: start IP, 3-byte offset of the record) for the last start at or below the
            // address; the record holds the range's end IP, then country and area, either of which may be redirected (mode 1: both,
            // mode 2: one string). "" when the address is no IPv4 address or lies outside the ranges.
            IPAddress address;
            if (!IPAddress.TryParse(GetIP(), out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return string.Empty;
            }
            byte[] bytes = address.GetAddressBytes();
            uint ip = (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            byte[] data = File.ReadAllBytes(DataPath);
            long first = BitConverter.ToUInt32(data, 0);
            long low = 0, high = (BitConverter.ToUInt32(data, 4) - first) / 7;
            while (low < high)
            {
                long middle = (low + high + 1) / 2;
                if (BitConverter.ToUInt32(data, (int)(first + middle * 7)) <= ip)
                {
                    low = middle;
                }
                else
                {
                    high = middle - 1;
                }
            }
            int record = ReadOffset(data, (int)(first + low * 7 + 4));
            if (BitConverter.ToUInt32(data, (int)(first + low * 7)) > ip || BitConverter.ToUInt32(data, record) < ip)
            {
                return string.Empty;
            }
            int position = record + 4;
            if (data[position] == 1)
            {
                position = ReadOffset(data, position + 1);
            }
            string country;
            if (data[position] == 2)
            {
                country = ReadString(data, ReadOffset(data, position + 1));
                position += 4;
            }
            else
            {
                country = ReadString(data, position);
                position += Gbk.GetByteCount(country) + 1;
            }
            string area = data[position] == 1 || data[position] == 2 ? ReadString(data, ReadOffset(data, position + 1)) : ReadString(data, position);
            return country + area;
        }

        private static readonly Encoding Gbk = Encoding.GetEncoding(936);

        private static int ReadOffset(byte[] data, int position)
        {
            return data[position] | data[position + 1] << 8 | data[position + 2] << 16;
        }

        /// <summary>The zero-terminated GBK string at position.</summary>
        private static string ReadString(byte[] data, int position)
        {
            int end = Array.IndexOf(data, (byte)0, position);
            return Gbk.GetString(data, position, end - position);
        }
    }
}
