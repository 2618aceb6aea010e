/*
 * A singleton list of booths: each Booth adds itself in Start, CoinManager reads the list, and
 * GetBooth returns the first booth with a given id, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoothManager : SingleTonBase<BoothManager>
{
    public List<Booth> booths;

    protected override void Awake()
    {
        base.Awake();

        booths = new List<Booth>();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public Booth GetBooth(int id)
    {
        return booths.Find(booth => booth.id == id);
    }

    public void AddBooth(Booth booth)
    {
        booths.Add(booth);
    }
}
