/*
 * Location holds a longitude and latitude pair, both settable doubles.
 */
using UnityEngine;
namespace FyberPlugin{
	public class Location {

		public Location() {
		}

		public double Long { get; set; }
		public double Lat { get; set; }
	}
}
