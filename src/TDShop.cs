/*
 * Sells one tower per interaction when TDactor has enough coins. It deducts the price and adds to
 * T1Count or T2Count, the stock TDactor spends when placing towers.
 */
using UnityEngine;
using UnityEngine.UI;

public class TDShop : MonoBehaviour
{
    public enum Towertype
    {
        NORMAL,
        ICE
    }

    public int normalprice = 1;
    public int iceprice = 3;


    public Towertype towertype;

    private AudioSource auds;
    private void Start()
    {
        GetComponent<Interactable>().callback = BuyShit;
        auds = GetComponent<AudioSource>();
    }

    public void BuyShit()
    {
        // towertype holds a single value, so at most one branch runs. With too few coins, nothing
        // happens and no sound plays.
        if (towertype == Towertype.ICE && TDactor.instance.coins >= iceprice)
        {
            TDactor.instance.coins -= iceprice;
            TDactor.instance.T2Count++;
            auds.Play();
        }

        if (towertype == Towertype.NORMAL && TDactor.instance.coins >= normalprice)
        {
            TDactor.instance.coins -= normalprice;
            TDactor.instance.T1Count++;
            auds.Play();
        }
    }

    
}
