using System;
namespace renreFen.dbProvider.MySqlClient.DbCommunication
{
	sealed class Crypt
	{
		internal Crypt()
		{
		}


		/// <summary>
		/// This performs the algorithm used to encrypt passwords when authenticating pre-MySql 4.1.1 connections
		/// </summary>
		/// <param name="Password">Password text to encrypt</param>
		/// <param name="Seed">Encyrption Seed sent by the server in the Handshake packet</param>
		/// <returns>An encrypted Password string</returns>
		internal static string OldEncrypt(string Password, string Seed)
		{
			long			l1,l2,seed,s1,s2;
			long maxValue = 0x1ffffffL;
			double fraction;
			char[]    chs;
			byte scrambled;
         
			if((Password ==null)||(Password.Length == 0))
				return Password;

			l1 =OldHash(Seed);
			l2 = OldHash(Password);
			seed = (l1 ^ l2) % maxValue;
			s1   = seed;
			s2   = seed/2;
			chs  = new char[Seed.Length];


			for(int i=0;i < Seed.Length;i++)
			{
				s1 = ((s1* 3)+ s2) % maxValue;
				s2 = (s1 + s2 + 0X21) % maxValue;
				fraction = ((double) s1) / maxValue;
				scrambled = (byte)Math.Floor((fraction* 31.0D) + 64.0D);
				chs[i] = (char)scrambled;
			}
         
			return new string(chs);
		}


		/// <summary>
		/// Generates a two-part hash value used for MySQL password authentication
		/// </summary>
		/// <param name="s">The string to act upon</param>
		/// <returns>The two hash parts</returns>
		internal static long[] Hash(string s)
		{
			long mask = 0x7fffffffL;

			long count		= 7L;
			long part0      = 0x50305735L;
			long part1		= 0x12345671L;
			long temp;

			//this algorithm does not work unless it is an ASCII string AND a stylistic choice was made
			//to not work with tabs or spaces. 
			int i=0;
			for (i = 0; i < s.Length; i++)
			{
				if (s[i] ==' ' || s[i] =='\t') continue;
				temp	= (0xff & s[i]);
				part0	   ^= ((part0 & 0x3F)+ count) * temp + (part0 << 8);
				part1 = part1 + ((part1 << 8) ^ part0);
				count  += temp;
			}
			long[] parts = new long[2];
			parts[0]		= (part0 & mask);
			parts[1]		= (part1 & mask);
			return      parts;
		}


		/// <summary>
		/// Used for connections with MySQL 4.0 or earlier.  It hashes the given string
		/// (the password or the seed sent by the server) into a numeric value.
		/// Spaces and tabs are skipped.
		/// </summary>
		/// <param name="s">The string to hash.</param>
		/// <returns>Numeric hash value</returns>
		internal static long OldHash(string s)
		{
			long n1    = 0x50305735L;
			long count = 0x7L; 
			long temp;

			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] ==' ' || s[i] =='\t') continue;
				temp = s[i];
				n1  ^= ((n1 & 0x3F)+ count) * temp + (n1 << 8);
				count  += temp;
			}

			return (n1 & 0x7fffffffL);
		}
	}
}
