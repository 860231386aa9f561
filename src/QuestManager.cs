/*
 * Turns dialog flags from PublicEnums into quest and inventory changes by polling them every frame
 * in Update. Guard booleans make most handlers run only once, while the give-away handlers instead
 * clear their own flag, so they run once each time a dialog sets it. Four quest chains are kept as
 * enum stages and moved forward one step by the AdvanceQ methods, which rewrite the quest item's
 * Description and show a checkmark at the final stage. When all four chains are done and antenna
 * calibration is reported, PrepareEnd unlocks the end trigger.
 */
using System;
using UnityEngine;

public class QuestManager : MonoBehaviour
{
   public GameObject NavigationquestInteractible;
   /// <summary>
   /// Guard so EnableNaviquest runs only on the first frame Lee_Questrecieved is seen. The other
   /// private bools below play the same role for their handlers.
   /// </summary>
   private bool navigationquestenabled;

   public GameObject SinQuestInteractible;
   private bool sinquestenabled;

   /// <summary>
   /// The same InventoryItem is added, rewritten and removed as the laptop moves from broken to
   /// fixed to handed over.
   /// </summary>
   public InventoryItem laptop;
   private bool laptopadded;
   public InventoryItem Lemon;
   public InventoryItem Iron;
   public InventoryItem Duck;
   public InventoryItem Compass;

   /// <summary>
   /// Enum fields start at their first member, so every chain begins at find.
   /// </summary>
   private twigStag twig;
   public InventoryItem twigQuest;
   public GameObject twigQuestcheckmark;

   private dudeStag dude;
   public InventoryItem dudeQuest;
   public GameObject dudeQuestcheckmark;

   private leeStag lee;
   public InventoryItem LeeQuest;
   public GameObject LeeQuestcheckmark;

   private louiseStag louise;
   public InventoryItem louiseQuest;
   public GameObject LouiseQuestcheckmark;

   public InventoryItem Prepquest;
   public GameObject Prepcheckmark;

   public Tutorial tut;

   private bool fixedlaptop;
   private bool laptopremoved;

   private bool antennafixed;
   /// <summary>
   /// Set once all four chains reach done. Together with antennafixed it gates PrepareEnd.
   /// </summary>
   private bool allrdy;

   private bool sticker;

   public GameObject Endtrigger;
   /// <summary>
   /// Makes PrepareEnd run its body once, because Update calls it every frame once allrdy and
   /// antennafixed are both true.
   /// </summary>
   private bool doneprepared;


   /// <summary>
   /// The AdvanceQ methods step these stages with ++, so members must stay in chain order and done
   /// must remain last.
   /// </summary>
   private enum twigStag
   {
      find,
      ironQ,
      DuckQ,
      interviewrdy,
      done
   };

   private enum dudeStag
   {
      find,
      L1,
      L2,
      done
   };

   private enum leeStag
   {
      find,
      NaviQ,
      CompassQ,
      done
   };

   private enum louiseStag
   {
      find,
      lapquest,
      done
   };


   /// <summary>
   /// Each chain check only tests the flag for its current stage, so a chain advances at most one
   /// stage per frame. For example, if Iron_Quest_started and Duck_Quest_started are both already
   /// set, twig goes from find to ironQ on one frame and to DuckQ on the next.
   /// </summary>
   private void Update()
   {
      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lee_Questrecieved) && !navigationquestenabled)
      {
         EnableNaviquest();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Interview_done) && !sinquestenabled)
      {
         EnableSinquest();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.LaptopBroken_get) && !laptopadded)
      {
         GetLaptop();
      }

      // No guard bool is needed here because GiveAwayLemon clears Lemon_give_away itself.
      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon_give_away))
      {
         GiveAwayLemon();
      }
      
      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.LaptopFixed_get) && !fixedlaptop)
      {
         Fixlaptiop();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.LaptopFixed_give_away) && !laptopremoved)
      {
         Removelaptiop();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Iron_give_away))
      {
         GiveAwayIron();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Compass_give_away))
      {
         GiveAwayCompass();
      }

      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Duck_give_away))
      {
         GiveAwayDuck();
      }

      // No condition matches once dude is done, so the increment never runs past the last member.
      if ((dude == dudeStag.find && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon1_Quest_started))
          ||
          (dude == dudeStag.L1 && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon2_Quest_started))
          ||
          (dude == dudeStag.L2 && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon2_Quest_finished)))
      {
         AdvanceQdude();
      }

      // Lee has no find-stage check here, because EnableNaviquest moves lee from find to NaviQ
      // directly.
      if ((lee == leeStag.NaviQ && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Compas_Questrecieved))
          ||
          (lee == leeStag.CompassQ && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lee_Interviewdone)))
      {
         AdvanceQlee();
      }

      if ((louise == louiseStag.find && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Laptop_quest_started))
          ||
          (louise == louiseStag.lapquest && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Laptop_quest_finished)))
      {
         AdvanceQlouise();
      }

      // Twig's last step reuses Interview_done, the same flag that enables the sin quest above.
      if ((twig == twigStag.find && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Iron_Quest_started))
          ||
          (twig == twigStag.ironQ && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Duck_Quest_started))
          ||
          (twig == twigStag.DuckQ && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Duck_Quest_finished))
          ||
          (twig == twigStag.interviewrdy && PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Interview_done)))
      {
         AdvanceQtwig();
      }

      if (!allrdy && twig == twigStag.done && louise == louiseStag.done && lee == leeStag.done && dude == dudeStag.done)
      {
         AllareReady();
      }

      // Preparationsdone calls PrepareEnd itself when the interviews are already finished. The
      // check below covers the opposite order, where the interviews finish after calibration.
      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Calibration_done) && !antennafixed)
      {
         Preparationsdone();
      }

      if (allrdy && antennafixed)
      {
         PrepareEnd();
      }
      if (PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Sticker) && !sticker)
      {
         EnableStickers();
      }
   }

   /// <summary>
   /// Enables the Sticker component on the player, which lets the player place stickers with the R
   /// key, and shows the tutorial message.
   /// </summary>
   private void EnableStickers()
   {
      sticker = true;
      PlayerController.thePlayer.GetComponent<Sticker>().enabled = true;
      tut.Stickermessage();
   }

   
   /// <summary>
   /// Clears LaptopFixed_get and swaps the inventory flags from the broken laptop to the fixed one.
   /// </summary>
   private void Fixlaptiop()
   {
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.LaptopFixed_get, false);
      fixedlaptop = true;
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.LaptopFixed_in_inventory, true);
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Laptop_in_inventory, false);

      laptop.Description =
         "note: Wonderful idea! We might stop in Copenhagen soon, right? A friend of mine does a people‘s kitchen there every Wednesday. Let‘s sneak out for a night!";
      // The broken laptop is removed by name, and the same item, now carrying the new Description,
      // is added back.
      InventoryLogic.instance.TryRemoveItem(laptop.ItemName);
      InventoryLogic.instance.AddItem(laptop);
   }

   private void Removelaptiop()
   {
      laptopremoved = true;
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.LaptopFixed_in_inventory, false);
      InventoryLogic.instance.TryRemoveItem(laptop.ItemName);
   }
   private void EnableNaviquest()
   {
      navigationquestenabled = true;

      
      // Interactibles in this class are unlocked by moving them to layer 10. Sinwaveminigame does
      // the reverse, moving its own object to layer 0 when it finishes.
      NavigationquestInteractible.layer = 10;
      Debug.Log("enabled Navi Quest");
      // Sets the stage directly instead of calling AdvanceQlee, so no AdvanceQlee description step
      // exists for NaviQ.
      lee = leeStag.NaviQ;
      LeeQuest.Description =
         "Lee asked you to plot the route from our current position to our target location using the map in the mess.";
   }
   
   private void EnableSinquest()
   {
      sinquestenabled = true;
      SinQuestInteractible.layer = 10;
      Debug.Log("enabled Sin Quest");
   }

   private void GetLaptop()
   {
      laptopadded = true;
      InventoryLogic.instance.AddItem(laptop);
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Laptop_in_inventory, true);
      Debug.Log("recived Laptop");

   }

   /// <summary>
   /// Lemon_in_Inventory is cleared only if no lemon remains after the removal. With two lemons
   /// held, the flag stays true after the first handover.
   /// </summary>
   private void GiveAwayLemon()
   {
      Debug.Log("Gave Lemon Away! LQ1:" + PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon1_Quest_started) +
                " LQ2:" + PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon2_Quest_started));
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Lemon_give_away, false);
      InventoryLogic.instance.TryRemoveItem(Lemon.ItemName);
      if (!InventoryLogic.instance.Contains(Lemon.ItemName))
      {
         PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Lemon_in_Inventory, false);
      }
   }

   /// <summary>
   /// Unlike the lemon, no in-inventory flag is updated for the iron, duck or compass.
   /// </summary>
   private void GiveAwayIron()
   {
      Debug.Log("Gave Iron Away! ");
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Iron_give_away, false);
      InventoryLogic.instance.TryRemoveItem(Iron.ItemName);
   }

   private void GiveAwayDuck()
   {
      Debug.Log("Gave Duck Away! ");
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Duck_give_away, false);
      InventoryLogic.instance.TryRemoveItem(Duck.ItemName);
   }

   private void GiveAwayCompass()
   {
      Debug.Log("Gave Compass Away! ");
      PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Compass_give_away, false);
      InventoryLogic.instance.TryRemoveItem(Compass.ItemName);
   }


   /// <summary>
   /// Steps the chain once and writes the Description for the stage just reached. Update only calls
   /// this while dude is before done.
   /// </summary>
   private void AdvanceQdude()
   {
      dude++;
      if (dude == dudeStag.L1)

      {
         dudeQuest.Description = "Réne asked you if you fetch him a lemon.";
      }

      if (dude == dudeStag.L2)

      {
         dudeQuest.Description = "Réne needs another lemon. What is it with him and lemons?";
      }

      if (dude == dudeStag.done)

      {
         dudeQuest.Description =
            "You have succesfully collected Rénes interview for the broadcast.";
         dudeQuestcheckmark.SetActive(true);
      }
   }

   /// <summary>
   /// Twig's chain has four steps from find, the last one triggered by Interview_done.
   /// </summary>
   private void AdvanceQtwig()
   {
      twig++;
      if (twig == twigStag.ironQ)

      {
         twigQuest.Description =
            "Twig has asked you to retrieve the soldering iron. It should be somewhere in the hull.";
      }

      if (twig == twigStag.DuckQ)

      {
         twigQuest.Description =
            "Twig is looking for something to hold the antenna cable together... what could he have meant?";
      }

      if (twig == twigStag.interviewrdy)

      {
         twigQuest.Description = "Twig is waiting for you to interview him.";
      }

      if (twig == twigStag.done)

      {
         twigQuest.Description =
            "You have succesfully collected Twigs interview for the broadcast. And he already found a topic for the next episode.";
         twigQuestcheckmark.SetActive(true);
      }
   }

   private void AdvanceQlee()
   {
      lee++;
      if (lee == leeStag.CompassQ)

      {
         LeeQuest.Description =
            "Lee asked you to find their compass. Without it manual navigation would be a futile task.";
      }

      if (lee == leeStag.done)

      {
         LeeQuest.Description =
            "You have succesfully collected Lees interview for the broadcast.";
         LeeQuestcheckmark.SetActive(true);
      }
   }

   /// <summary>
   /// Louise's chain advances on the laptop quest flags, while the laptop item itself is handled by
   /// GetLaptop, Fixlaptiop and Removelaptiop.
   /// </summary>
   private void AdvanceQlouise()
   {
      louise++;
      if (louise == louiseStag.lapquest)

      {
         louiseQuest.Description =
            "The Interview with Louise is ready, but she asked you to get her laptop to twig so they can fix it.";
      }

      if (louise == louiseStag.done)

      {
         louiseQuest.Description =
            "You have succesfully collected Louises interview for the broadcast and returned her fixed laptop to her";
         LouiseQuestcheckmark.SetActive(true);
      }
   }

   private void AllareReady()
   {
      allrdy = true;
   }
   /// <summary>
   /// Records calibration. If interviews are still missing, the prep quest text points the player
   /// to them; otherwise the ending is prepared right away.
   /// </summary>
   private void Preparationsdone()
   {
      antennafixed = true;
      if (!allrdy)
      {
         Prepquest.Description =
            "You have succesfulyl calibrated the antenna. Now get everyones inverviews ready and you are ready to go.";
      }
      else
      {
         PrepareEnd();
      }
   }

   /// <summary>
   /// Shows the final prep text and checkmark, unlocks Endtrigger on layer 10, and tells the
   /// tutorial about broadcasting.
   /// </summary>
   private void PrepareEnd()
   {
      if (doneprepared)
      {
         return;
      }
      Prepquest.Description =
         "You have succesfully calibrated the antenna and interviewed everyone on board. Go to the recording booth to start broadcasting.";
      Prepcheckmark.SetActive(true);
      Endtrigger.layer = 10;
      tut.Broadcastry();
      doneprepared = true;
   }

}
