/*
 * Two string codes for thermal printing, "58" and "80".
 */
using System;

namespace BraleMex.Classes {

    public static class PrintThermalType {

        public const String PRINT_THERMAL58 = "58";
        public const String PRINT_THERMAL80 = "80";
    }
}
