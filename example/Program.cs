using System;
using UnityEngine;

// The engine's part for the home screen: it builds the screen's objects as a scene load would,
// runs frames, touches the free-gold button once and prints the gold shown before and after.
class Program
{
    static void Main()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();

        var gold = new GameObject("Gold");
        var text = gold.AddComponent<TextMesh>();
        gold.AddComponent<RollNumber>();
        gold.AddComponent<GoldInapp>().txtMesh = text;

        new GameObject("AdmobManager").AddComponent<AdmobManager>();

        var button = new GameObject("FreeGold");
        button.AddComponent<ButtonController>().methodName = ButtonController.Method.FreeGold;

        Run(1);
        Console.WriteLine("Gold before: " + text.text);
        button.SendMessage("OnMouseUpAsButton");
        Run(1);
        Console.WriteLine("Gold after: " + text.text);
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
            Host.Frame(1 / 60f);
    }
}
