/*
 * Minimal COM interop declarations for the Internet Explorer HTML document model, matched to the
 * real COM types by their GUIDs through TypeIdentifier. A caller reads IHTMLDocument2.all to get
 * an IHTMLElementCollection, looks up an element with item or enumerates it with foreach, then
 * casts the returned IDispatch object to IHTMLInputElement to read or write its value and name.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// COM interface IHTMLDocument2 as defined for Internet Explorer.
    /// Exposes the 'all' property needed for DOM element access.
    /// </summary>
    [ComImport]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// The collection comes back as an interface pointer, ready for item lookups.
        /// </summary>
        [DispId(1003)]
        IHTMLElementCollection all { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// COM interface IHTMLDocument, the base of IHTMLDocument2; nothing calls a member of it.
    /// </summary>
    [ComImport]
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    [TypeIdentifier]
    public interface IHTMLDocument
    {
    }

    [ComImport]
    [DefaultMember("item")]
    [Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLElementCollection : IEnumerable
    {
        /// <summary>
        /// DispId 0 makes item the collection's default member, matching DefaultMember; both
        /// arguments are optional VARIANTs, so a name alone can be passed.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object item([In][Optional][MarshalAs(UnmanagedType.Struct)] object name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object index);
    }

    [ComImport]
    [Guid("3050F5D2-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLInputElement
    {
        /// <summary>
        /// Both properties cross COM as BSTR strings in each direction, so assigning value writes
        /// text into the page's input field.
        /// </summary>
        [DispId(-2147413011)]
        string value { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        [DispId(-2147418112)]
        string name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
    }
}
