/*
 * Five distinct int print modes, 0 to 4; NOT_PRINT is 0, the int default.
 */
namespace BraleMex.Classes {

    public static class PrintType {

        public const int NOT_PRINT = 0;
        public const int PRINT_THERMAL = 1;
        public const int PRINT_A4 = 2;
        public const int PRINT_TO_TEXT = 3;
        public const int PRINT_THERMAL_80 = 4;
    }
}
