/*
 * Six string codes for A4 print sizes, each the name's two digits joined: SIZE5X4 is "54".
 */
using System;

namespace BraleMex.Classes {

    public static class PrintA4Sizes {

        public const String SIZE4X3 = "43";
        public const String SIZE4X4 = "44";
        public const String SIZE4X5 = "45";
        public const String SIZE5X3 = "53";
        public const String SIZE5X4 = "54";
        public const String SIZE5X5 = "55";
    }
}
