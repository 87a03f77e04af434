// The start: runs the first screen's frames as the engine would. The cloud URL comes from the first
// argument or CLOUD_URL; with none, the balance comes from the local book.
using System;
using UnityEngine;
using BraroLia.LANRIDORShop;

Application.companyName = "Lanridor";
Application.productName = "Fighter";
Application.bundleIdentifier = "com.lanridor.fighter";

LANRIDORCloud.AddOnLoadListener((id, fromCloud) => Console.WriteLine("-- book " + id + " loaded from the " + (fromCloud ? "cloud" : "local copy")));
var screen = new FirstScreen(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CLOUD_URL") ?? "");
screen.root.SetActive(true);
for (int frame = 0; frame < 600 && (!LANRIDORShopBalance.Instance.IsInited || screen.loadingPanel.activeSelf); frame++)
    Engine.Step();

Console.WriteLine("-- balance loaded; the menu opens the skills shop");
screen.shopRoot.SetActive(true);
Engine.Step();
Console.WriteLine(screen.Shown());

Console.WriteLine("-- click OnCheat, Upgrade on the first skill, NextPage");
screen.shop.OnCheat();
screen.skillSlots[0].Upgrade();
screen.shop.NextPage();
Engine.Step();
Console.WriteLine(screen.Shown());
