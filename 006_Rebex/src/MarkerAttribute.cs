/*
 * Defines an attribute whose constructor takes a string and keeps nothing.
 */
using System;

internal class MarkerAttribute : Attribute
{
    public MarkerAttribute(string str) { }
}
