using System;
using System.Collections;

namespace xbot
{
	public class Parser
	{
		public Parser()
		{
		}

		/// <summary>
		/// Splits received socket data into complete lines and parses each reply line.
		/// </summary>
		/// <param name="strSocketData">new data received from the socket</param>
		/// <param name="strOldBuffer">leftover parts which are not processed.</param>
		/// <param name="strNewBuffer">parsed leftover parts.</param>
		/// <param name="arrMessages">parsed message strings.</param>
		/// <returns>true if at least one msg is parsed.</returns>
		public static bool Parse(string strSocketData, string strOldBuffer, out string strNewBuffer, out ArrayList arrMessages)
		{
			string[] strAR = null;
			int nIndexOfLineEndChar;
			bool bCarryOn = true; //to control the following while loop
			bool bValidCommand = true; //true if it's a valid reply string.
			arrMessages = new ArrayList();			

			string strBuffer = strOldBuffer + strSocketData;
			strNewBuffer = "";
			string strTemp = "";

			while (bCarryOn)
			{
				//strAR will be filled with parsed params.
				
				strAR = new string[6];
				// Emptied first, so an empty line or the end of the data parses nothing.
				strTemp = "";

				//get the next line.
				nIndexOfLineEndChar = strBuffer.IndexOf("\r\n");
				if (nIndexOfLineEndChar > 0)
				{
					strTemp = strBuffer.Substring(0, nIndexOfLineEndChar); //a complete line.
					strBuffer = strBuffer.Remove(0, nIndexOfLineEndChar + 2); //remove the parsed line from the original string.
				}
					//if next two chars are "\r\n", just clear them since we do not use empty string.
				else if (nIndexOfLineEndChar == 0)
					strBuffer = strBuffer.Remove(0, 2);
					//else quit the loop because there is no complete next line, and we have to wait for more data received from the socket.
				else
					bCarryOn = false;


				//check if this is valid reply string format, which is
				//"rrrr parameter\r\n" or "rrrr param1 param2\r\n" or "rrrr param1 "param2" param3\r\n"
				//or "rrrr P-string param1 param2 param3\r\n" or "rrrr param1 "param2" param3 "param4" param5\r\n" or "rrrr param1 "param2" param3...\r\n".
				//where 'r' represents a number from 0 to 9. 
				try
				{
					// A line counts as a reply only if its first two characters parse to a
					// positive integer. "00" and non-numeric text are skipped.
					bValidCommand = (Convert.ToInt32(strTemp.Substring(0, 2)) > 0);
				}
				catch
				{
					bValidCommand = false;
				}


				//parse this turn if we get a valid command format string.
				strAR[0] = "";
				strAR[1] = "";
				strAR[2] = "";
				strAR[3] = "";
				strAR[4] = "";
				strAR[5] = "";

				//The following splits the string.
				try
				{
					if (bValidCommand)
					{
						strAR[0] = strTemp.Substring(0, 4);
						// Removes the four-digit code and the space after it. A line shorter than
						// five characters throws, and the catch drops it.
						strTemp = strTemp.Remove(0, 5);

						if (strTemp.IndexOf(" ") == -1)
						{
							strAR[1] = strTemp;
						}
						else
						{
							strAR[1] = strTemp.Substring(0, strTemp.IndexOf(" "));
							strTemp = strTemp.Remove(0, strTemp.IndexOf(" ") + 1);

							if (strTemp.Length == 0)
							{
								//nothing left to parse
							}						
							else
							{
								if (strTemp.Substring(0, 1) == "\"")
									strAR[5] = strTemp.Substring(1, strTemp.IndexOf("\"", 1) - 1);
								else
								{
									if (strTemp.IndexOf(" ") == -1)
										strAR[2] = strTemp.Substring(0, strTemp.Length);
									else if (strTemp.Length >= 12 && strTemp.IndexOf("your friends", 0, 12) > -1 && strTemp.IndexOf(" ", 5) == -1)
										strAR[2] = "your friends";
									else
									{
										if (strTemp.Length > 12)
											if (strTemp.IndexOf("your friends", 0, 12) > -1 && strTemp.IndexOf(" ", 5) > -1)
											{
												strAR[2] = "your friends";
												// Removes the 12-character phrase plus one
												// separating space.
												strTemp = strTemp.Remove(0, 13);
											}
											else
											{
												strAR[2] = strTemp.Substring(0, strTemp.IndexOf(" "));
												strTemp = strTemp.Remove(0, strTemp.IndexOf(" ") + 1);
											}
										else
										{
											strAR[2] = strTemp.Substring(0, strTemp.IndexOf(" "));
											strTemp = strTemp.Remove(0, strTemp.IndexOf(" ") + 1);
										}

										if (strTemp.IndexOf(" ") == -1)
										{
											strAR[3] = strTemp.Substring(0, strTemp.Length);
											strTemp = strTemp.Remove(0, strTemp.Length);
										}
										else
										{
											strAR[3] = strTemp.Substring(0, strTemp.IndexOf(" "));
											strTemp = strTemp.Remove(0, strTemp.IndexOf(" ") + 1);
										}

										if (strTemp.Length == 0)
										{
											//nothing left to parse
										}
										else if (strTemp.Substring(0, 1) == "\"")
										{
                                            //fix bug #1493595 "stats request prints " to chat
											strAR[5] = strTemp.Substring(1, strTemp.Length-2);
										}
										else if (strTemp.Length > 2)
											strAR[4] = strTemp.Substring(1, 4);
									}
								}
							}
						}				
						
						//Now add one parsing result to arraylist
						arrMessages.Add(strAR);
					}
				}
				catch
				{
					//skip lines that cannot be parsed
				}
			}//end while

			//done. enjoy.
			strNewBuffer = strBuffer;
			
			if (arrMessages.Count > 0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Parses away info from the "Stat Command"
		/// </summary>
		/// <param name="StatString">The entire string from Stat Command</param>
		/// <param name="AccountName"> The account name in question</param>
		/// <param name="ClientType">The name of the client that the user is using</param>
		/// <param name="StatInfo">Identifying info sent back from the server</param>
		/// <param name="Ping">The user's ping</param>
		/// <returns></returns>
		public static bool ParseStatString(string StatString, out string AccountName, out string ClientType, out string StatInfo, out string Ping)
		{
			AccountName = "";
			StatInfo = "";
			Ping = "";
			ClientType = "";

			int breakpos;
			int CharsFromBreakpost;

			// Strips the leading prefix before the account name. It is 6 characters when "Join:"
			// appears anywhere in the text, otherwise 12.
			if (StatString.IndexOf("Join:") > -1)
				CharsFromBreakpost = 6;
			else
				CharsFromBreakpost = 12;

			//Remove Whisper
			StatString = StatString.Remove(0, CharsFromBreakpost);

			breakpos = StatString.IndexOf(": ");
			AccountName = StatString.Substring(0, breakpos);
			StatString = StatString.Remove(0, breakpos + 2);
			// Note: The following contains a comma, so don't searh just for a colon, like below.
			if (StatString.IndexOf("Starcraft Shareware.,") > -1)
			{
				ClientType = "Starcraft Shareware";
				// Removes 22 characters: the 21-character marker plus the space after it. The
				// other known clients follow the same rule, marker length plus one.
				StatString = StatString.Remove(0, 22);
			}
			else if (StatString.IndexOf("a Chat bot,") > -1)
			{
				ClientType = "a Chat bot";
				StatString = StatString.Remove(0, 12);
			}
			else if (StatString.IndexOf("a Diablo shareware bot [],") > -1)
			{
				ClientType = "Diablo Shareware";
				StatString = StatString.Remove(0, 27);
			}
			else
			{
				breakpos = StatString.IndexOf(": ");
				ClientType = StatString.Substring(0, breakpos);
				StatString = StatString.Remove(0, breakpos + 2);
			}

			breakpos = StatString.IndexOf("Ping:");
			try
			{
				// The value between the client and "Ping:", minus two characters before "Ping:".
				// If "Ping:" is missing, breakpos is -1, this throws, and StatInfo stays empty.
				StatInfo = StatString.Substring(0, breakpos - 2);
			}
			catch
			{
			}
			
			try
			{
				// Skips "Ping:" and one more character. If "Ping:" is missing, the whole remainder
				// becomes Ping.
				if (breakpos > -1)
					StatString = StatString.Remove(0, breakpos + 6);
			}
			catch
			{
			}
			

			Ping = StatString.Substring(0, StatString.Length);

			return true;
		}

		/// <summary>
		/// Parses away info from the stats string retrieved by the StatCommand
		/// </summary>
		/// <param name="Info">Stat Info string retrieved by the ParseStatString method</param>
		/// <param name="Client">The client the user is using (D2, W3 or D1)</param>
		/// <param name="CharacterTitle">The character's title. Applies to D2 clients</param>
		/// <param name="CharacterName">The character name</param>
		/// <param name="CharacterLevel">Character level</param>
		/// <param name="CharacterMode">Character mode. Hardcore/Softcore for D2</param>
		/// <param name="CharacterType">Open/Expansion for D2, character class for D1</param>
		/// <param name="Wins">Number of wins</param>
		/// <param name="BestRace">Best race, W3 only</param>
		/// <param name="IconTier">Icon tier, W3 only</param>
		/// <param name="Strength">Strength stat, D1 only</param>
		/// <param name="Dexterity">Dexterity stat, D1 only</param>
		/// <param name="Magic">Magic stat, D1 only</param>
		/// <param name="Vitality">Vitality stat, D1 only</param>
		/// <param name="Gold">Gold, D1 only</param>
		/// <param name="Dots">#Dots, D1 only</param>
		/// <returns></returns>
		public static bool ParseStatInfo(
			string Info, 
			string Client, 
			out string CharacterTitle, 
			out string CharacterName, 
			out string CharacterLevel, 
			out string CharacterMode, 
			out string CharacterType, 
			out string Wins, 
			out string BestRace, 
			out string IconTier, 
			out string Strength, 
			out string Dexterity, 
			out string Magic, 
			out string Vitality, 
			out string Gold,
			out string Dots)
		{
			CharacterTitle = "";
			CharacterName = "";
			CharacterLevel = "";
			CharacterMode = "";
			CharacterType = "";
			Wins = "";  
			BestRace = "";
			IconTier = "";
			Strength = "";
			Magic= "";
			Dexterity = "";
			Vitality = "";
			Gold = "";
			Dots = "";

			int breakpos = 0;

			if (Client == "Lord of Destruction")
			{
				if (Info.IndexOf("Open Character") > -1)
				{
						CharacterType = "Open";
				}
				else
				{
#region Get Title
					//The character is titled if a space appears before a comma, otherwise the character 
					//is untitled. For example: "Adept charname, Level..." 
					//means the character's title is "Adept" and the character's name is "charname".
					if(Info.Substring(0, Info.IndexOf(",")).IndexOf(" ") > -1)
					{
						breakpos = Info.IndexOf(" ");
						CharacterTitle = Info.Substring(0, breakpos);
						Info = Info.Remove(0, breakpos + 1);
					}
#endregion
					breakpos = Info.IndexOf(", ");
					CharacterName = Info.Substring(0, breakpos);
					Info = Info.Remove(0, breakpos + 2);

					if (Info.Substring(0, 4) == "dead")
					{
						CharacterMode = "Dead Hardcore";
						// Removes a 14-character "dead hardcore " prefix.
						Info = Info.Remove(0, 14);
					}
					else if (Info.Substring(0, 8) == "hardcore")
					{
						CharacterMode = "Hardcore";
						Info = Info.Remove(0, 9);
					}
					else
					{
						CharacterMode = "Softcore";
					}

					// Removes four characters, which this assumes are the "ex. " or "ect " word at
					// the start of what remains.
					Info = Info.Remove(0, 4);
					breakpos = Info.IndexOf(" ");
					CharacterLevel = Info.Substring(0, breakpos);
					Info = Info.Remove(0, breakpos + 1);

					CharacterType = Info.Substring(0, Info.IndexOf(","));
					// Capitalises the first letter. An empty field throws here, and nothing
					// catches it.
					CharacterType = CharacterType.Substring(0, 1).ToUpper() + CharacterType.Substring(1);
				}
			}
			else if(Client == "Warcraft III")
			{
				if (Info.IndexOf("(level") > 0)
				{
					try
					{
						//"username (level 31, Elite, Orc#2, 4St 5De 3Ma 2Vi)"
						Info = Info.Remove(0, Info.IndexOf("(level ") + 7);
						CharacterLevel = Info.Substring(0, Info.IndexOf(","));
						// Adds 12 past the comma, which assumes a fixed-width field follows. For
						// "31, Elite, Orc#2" it drops ", Elite, " and three more characters.
						Info = Info.Remove(0, Info.IndexOf(",") + 12);
						BestRace = Info.Substring(0, Info.IndexOf(","));
						// Same fixed 12-character jump as above, starting from the comma after the
						// race field.
						Info = Info.Remove(0, Info.IndexOf(",") + 12);
						IconTier = Info.Substring(0, Info.IndexOf(")"));
					}
					catch(Exception e)
					{
						throw new Exception("Error parsing wc3 stat string", e);
					}
				}

			}
			else if(Client == "Diablo")
			{
				//Examples of Diablo stat strings:
				
				//L25 Sorc with 3457 dots, 118 Str, 174 Mag, 20 Dex, 35 Vit, 210 Gold
				//L25 Sorc with 2768 dots, 118 Str, 174 Mag, 20 Dex, 35 Vit, 210 Gold
				//L25 Sorc with 789 dots, 118 Str, 174 Mag, 20 Dex, 35 Vit, 210 Gold
				//L25 Sorc with 60 dots, 118 Str, 174 Mag, 20 Dex, 35 Vit, 210 Gold
				if (Info.IndexOf("dots,") > 0)
				{
					try
					{
						//"L25 Sorc with 3457 dots, 118 Str, 174 Mag, 20 Dex, 35 Vit, 210 Gold"
						Info = Info.Remove(0, 4);
						CharacterLevel = Info.Substring(0, Info.IndexOf(" "));

						Info = Info.Remove(0, Info.IndexOf(" ") + 1);
						CharacterType = Info.Substring(0, Info.IndexOf(" with"));
						
						Info = Info.Remove(0, Info.IndexOf(" ") + 6);
						Dots = Info.Substring(0, Info.IndexOf(" "));
						
						Info = Info.Remove(0, Info.IndexOf(",") + 2);
						Strength = Info.Substring(0, Info.IndexOf(" "));
						
						Info = Info.Remove(0, Info.IndexOf(",") + 2);
						Magic = Info.Substring(0, Info.IndexOf(" "));

						Info = Info.Remove(0, Info.IndexOf(",") + 2);
						Dexterity = Info.Substring(0, Info.IndexOf(" "));

						Info = Info.Remove(0, Info.IndexOf(",") + 2);
						Vitality = Info.Substring(0, Info.IndexOf(" "));

						Info = Info.Remove(0, Info.IndexOf(",") + 2);
						Gold = Info.Substring(0, Info.IndexOf(" "));
					}
					catch(Exception e)
					{
						throw new Exception("Error parsing Diablo 1 stat string", e);
					}
				}
			}
			return true;
		}
	}
}
