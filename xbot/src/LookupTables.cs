/*
 * Declares six shared static Hashtable fields with no initializer, so each stays null until
 * assigned.
 */
using System.Collections;

internal class LookupTables
{
    internal static Hashtable PrimaryTable;
    internal static Hashtable SecondaryTable;
    internal static Hashtable TertiaryTable;
    internal static Hashtable QuaternaryTable;
    internal static Hashtable QuinaryTable;
    internal static Hashtable SenaryTable;
}
