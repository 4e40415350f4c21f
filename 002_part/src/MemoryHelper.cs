/*
 * Reads the system memory size in megabytes on first use and caches it. Devices with 512 or less
 * count as low memory; a zero reading is queried again on every access.
 */
using UnityEngine;

public class MemoryHelper {
	private static float RAMSize = 0f;
	public static float GetDeviceRAMSize {
		get {
			if(RAMSize <= 0f) {
				RAMSize = SystemInfo.systemMemorySize;
			}
			return RAMSize;
		}
	}

	public static bool IsLowMemoryDevice() {
		return (GetDeviceRAMSize <= 512f);
	}
}
