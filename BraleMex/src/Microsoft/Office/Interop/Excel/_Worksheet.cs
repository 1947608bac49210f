namespace Microsoft.Office.Interop.Excel {

    /// <summary>Exposes members that allow you to program with an individual Microsoft Excel object, represented by an <see cref="T:Microsoft.Office.Interop.Excel.Worksheet"></see> object. Visual Basic for Applications (VBA) programmers can type commands using Excel methods, properties, and functions directly from a <see cref="T:Microsoft.Office.Interop.Excel.Worksheet"></see> object instead of using the <see cref="T:Microsoft.Office.Interop.Excel.Application"></see> object model.</summary>
    [global::System.Runtime.InteropServices.GuidAttribute("000208D8-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface _Worksheet {
        /// <summary>Returns a <see cref="T:Microsoft.Office.Interop.Excel.Range"></see> object that represents all the cells in the specified range. Read-only. </summary>
        [System.Runtime.InteropServices.DispIdAttribute(238)]
        global::Microsoft.Office.Interop.Excel.Range Cells {
            // InternalCall means the runtime forwards the call through COM dispatch ID 238; the
            // getter has no managed body, and changing the DispId would call a different Excel
            // member.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(238)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// IndexerName makes this indexer appear to COM and other languages as Range, so C# code
        /// writes sheet[a, b] while Excel receives its Range call at dispatch ID 197.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Range")]
        [System.Runtime.InteropServices.DispIdAttribute(197)]
        global::Microsoft.Office.Interop.Excel.Range this[
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                object Cell1, 
                [System.Runtime.InteropServices.OptionalAttribute()]
                [System.Runtime.InteropServices.InAttribute()]
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
                object Cell2] {
            // Cell2 is optional, so a single address such as "A1:B2" can be passed alone; both
            // arguments are marshalled as VARIANTs.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(197)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

}
