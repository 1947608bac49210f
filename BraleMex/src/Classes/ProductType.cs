/*
 * Defines fifteen four-letter uppercase string codes, each equal to its own constant name, so
 * ProductType.VINA is "VINA". As const strings they are copied into the code that uses them, and
 * == compares them case-sensitively, so "vina" would not match.
 */
using System;

namespace BraleMex.Classes {

    public static class ProductType {

        public const String VINA = "VINA";
        public const String MOBI = "MOBI";
        public const String VTEL = "VTEL";
        public const String HTEL = "HTEL";
        public const String STEL = "STEL";
        public const String GTEL = "GTEL";
        public const String VIGA = "VIGA";
        public const String VTCC = "VTCC";
        public const String ASIA = "ASIA";
        public const String BKAV = "BKAV";
        public const String GATE = "GATE";
        public const String TEXT = "TEXT";
        public const String OCSH = "OCSH";
        public const String SNTE = "SNTE";
        public const String KASP = "KASP";
    }
}
