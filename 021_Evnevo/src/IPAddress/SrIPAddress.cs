/*
 * Packs IPv4 octets into a long in network order, unpacks such a long to dotted text, and tests
 * whether two addresses share the same leading submask bits.
 */
using System.Net;

namespace Evnevo.IPAddress
{
	public static class SrIPAddress
	{
		public static long IpToLong(byte[] fourth)
		{
			return ((long)fourth[0] << 24) |
				((long)fourth[1] << 16) |
				((long)fourth[2] << 8 ) |
				(long)fourth[3];
		}

		public static long IpToLong(int[] fourth)
		{
			return IpToLong(fourth[0], fourth[1], fourth[2], fourth[3]);
		}
		
		public static long IpToLong(int first, int second, int third, int fourth)
		{
			return (uint)((first << 24) | (second << 16) | (third << 8) | fourth);
		}

		public static string LongToIP(long ip)
		{
			var first = (ip >> 24) & 0xFF;
			var second = (ip >> 16) & 0xFF;
			var third = (ip >> 8) & 0xFF;
			var fourth = (ip ) & 0xFF;
			return string.Format("{0}.{1}.{2}.{3}", first, second, third, fourth);
		}

		public static bool LongToIPCompare(long remote_ip, long accept_ip, int submask)
		{
			//-----------------------
			// IP アドレス比較
			//-----------------------
			var accpt_ip = (accept_ip >> (32 - submask));
			var echo = (remote_ip >> (32 - submask));
			
			if (accpt_ip == echo) 
			{
				return true;
			} 

			return false;
		}

		public static bool ByteIPCompare(byte[] remote_ip, byte[] accept_ip, int submask)
		{
			return (LongToIPCompare(IpToLong(remote_ip), IpToLong(accept_ip), submask));
		}
	}
}
