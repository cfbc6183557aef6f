/*
 * Plain holder for one round's distance, sideways offset and wind speed.
 */
using UnityEngine;

public class RuleData {
		public int distance;
		public int offset;
		public int wind_speed;
}
