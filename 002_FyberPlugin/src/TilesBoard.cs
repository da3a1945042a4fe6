/*
 * Defines tokens placed at a grid column and row that draw themselves onto a chip. The base Token
 * only stores the chip. AnimalToken draws a rarity background and the animal, and its MarkChip
 * leaves a dark, translucent copy of the animal's big element on the chip. CoinToken draws a coin
 * sprite and leaves MarkChip empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Token : FContainer {
    public int col;
    public int row;
    public Chip chip;

    public Token(int col, int row) {
        this.col = col;
        this.row = row;
    }

    public virtual void ShowOnChip(Chip chip) {
        this.chip = chip;
    }

    public virtual void MarkChip() {
    }
}

public class AnimalToken : Token {
    public List<AnimalToken> connectedTokens;
    public AnimalData animal;
    public FSprite bgSprite;
    public TokenAnimal tokenAnimal;

    public AnimalToken(AnimalData animal, int col, int row) : base(col, row) {
        this.animal = animal;
    }

    public override void ShowOnChip(Chip chip) {
        this.chip = chip;
        this.AddChild(this.bgSprite = new FSprite("Explore/TokenBG_" + this.animal.rarity.name));
        this.AddChild(this.tokenAnimal = new TokenAnimal(this.animal, 0.5f));
    }

    /// <summary>
    /// This uses this.chip, which is only set by ShowOnChip, so ShowOnChip must be called first.
    /// </summary>
    public override void MarkChip() {
        FSprite bSprite = new FSprite(this.animal.bigElement);
        bSprite.color = Color.black;
        bSprite.alpha = 0.3f;
        this.chip.AddChild(bSprite);
    }
}


public class CoinToken : Token {
    public CoinType coinType;
    public FSprite coinSprite;
    public CoinToken(CoinType coinType, int col, int row) : base(col, row) {
        this.coinType = coinType;
    }

    public override void ShowOnChip(Chip chip) {
        this.chip = chip;
        this.AddChild(this.coinSprite = new FSprite("Collectibles/TipCoin" + this.coinType.name));
        // Only the Bux1 coin is nudged 1 unit left.
        if(this.coinType == CoinType.Bux1) this.coinSprite.x -= 1;
    }

    public override void MarkChip() {
    }
}
