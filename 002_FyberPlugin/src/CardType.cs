/*
 * Named card categories held as shared static instances; the class has no equality override, so
 * stacks and dictionaries tell types apart by reference, not by name.
 */
using UnityEngine;

public class CardType
{
    public string name;
    public CardType(string name)
    {
        this.name = name;
    }

    public static CardType Sleep = new CardType("Sleep");
    public static CardType Newspaper = new CardType("Newspaper");
    public static CardType Build = new CardType("Build");
    public static CardType Incident = new CardType("Incident");
    public static CardType Star = new CardType("Star");
    public static CardType Info = new CardType("Info");
    public static CardType DiscoWake = new CardType("DiscoWake");

}
