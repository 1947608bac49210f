/*
 * Ten distinct int topup kinds that can serve as switch cases. The values are not contiguous: 7, 8
 * and 11 to 23 are unassigned. A range check such as 0 to 9 would therefore let 7 and 8 through
 * and reject 10 and 24.
 */
namespace BraleMex.Classes {

    public static class TopupType {

        public const int TOPUP_MOBILE_PREPAID = 0;
        public const int TOPUP_MOBILE_POSTPAID = 1;
        public const int TOPUP_GAME_VIGA = 2;
        public const int TOPUP_GAME_VTCC = 3;
        public const int TOPUP_GAME_GATE = 4;
        public const int TOPUP_GAME_SILK = 5;
        public const int TOPUP_GAME_OCSH = 6;
        public const int TOPUP_SIM_DA_NANG = 9;
        public const int TOPUP_MOBILE_POSTPAID_VTEL = 10;
        public const int TOPUP_DATA = 24;
    }
}
