/*
 * Player appearance indexes and country code, carried as a JsonPacketBase packet.
 */
using UnityEngine;

public class Packet_PlayerInfo : JsonPacketBase
{
	public int ball;
	public int hair;
	public int glasses;
	public int top;
	public int bottom;
	public int socks;
	public int shoes;
	public int body;
	public int hairColor;
	public string countryCode;
}
