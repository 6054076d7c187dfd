/*
 * Runs a card-matching game on one screen, in one of two modes chosen by the stored GameMode
 * preference. Start builds the 57 cards with initDeck, shuffles them with InstanceDeck and deals
 * the first cards. Each img handler then sends a tapped image to CheckUp or CheckDown, which look
 * for it on the other card and, on a match, draw the next card and refresh the buttons. In
 * single-player mode one shuffled deck feeds a lower card that moves up on each match. In
 * two-player mode each player owns half the deck, each match passes that player's current card to
 * the other's deck, and FinJuego ranks the result by deck size.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class locateImages : MonoBehaviour {
	
	public GameObject animation;
	public Animation Animation;
	public GameObject Puntaje;
	public GameObject Sounds;
	public GameObject Timer;
	/// <summary>
	/// Indexed by symbol minus one. Card values run from 1 to 57, so symbol 1 shows Sprites[0] and
	/// symbol 57 shows Sprites[56].
	/// </summary>
	public Sprite[] Sprites = new Sprite[57];
	public GameObject TopCard;
	public GameObject BotCard;

	public GameObject pauseButton;

	public GameObject MPEB; //multiplayer end box
	public Text EndText;
	public GameObject scorePlayer2;
	public Text EndText2;
	public GameObject scorePlayer1;
	/// <summary>
	/// These receive the sprites the buttons showed before a single-player match, copied by
	/// SetImagesClon. The animation can then play the old pair while Bup and Bdown already show the
	/// new one.
	/// </summary>
	public GameObject[] BupClon = new GameObject[8];
	public GameObject[] BdownClon = new GameObject[8];

	public GameObject ReferenciaA, ReferenciaB, ReferenciaC, ReferenciaD;
	private GameObject obj;
	//LISTAS
	private int[] last = new int[8];
	/// <summary>
	/// Card shown on the Bdown buttons in both modes. In single-player mode, last holds the card
	/// above it on Bup; in two-player mode, inGame2 is the upper player's card on Bup.
	/// </summary>
	private int[] inGame = new int[8];
	private int[] inGame2 = new int[8];
	/// <summary>
	/// Each deck is an ArrayList of int[8] cards. standardDeck holds initDeck's ordered cards and
	/// is emptied by InstanceDeck. newDeck, and newDeck2 for the upper player in two-player mode,
	/// hold the shuffled cards still to be played.
	/// </summary>
	private ArrayList standardDeck = new ArrayList();
	private ArrayList standardDeck2 = new ArrayList();
	private ArrayList newDeck = new ArrayList();
	private ArrayList newDeck2 = new ArrayList();
	//LOS DOS
	private int total = 56;
	/// <summary>
	/// In single-player mode, total is kept at newDeck.Count - 1, so newDeck[total] is the last
	/// card. It starts at 56 for 57 cards and reaches 54 after Start deals two. total2 counts down
	/// for newDeck2 in two-player mode.
	/// </summary>
	private int total2;

	private int cont;
	public bool correct = true;

	public GameObject[] Bup = new GameObject[8];
	public GameObject[] Bdown = new GameObject[8];

	public bool active;

	public bool ganoBot;
	public bool ganoTop;
	public bool empate;

	void Start(){
		// GameMode values other than 0 and 1 match no case, so nothing is dealt.
		switch(PlayerPrefs.GetInt("GameMode")){
			//MODO INDIVIDUAL
		case 0:
			initDeck ();
			InstanceDeck (57);

			// Deals from the end of the shuffled deck: the card at index 56 becomes the lower
			// card, then the one at 55 becomes the upper card. This leaves 55 cards and total at
			// 54. The postfix decrement removes at the old index before lowering total.
			inGame = (int[])newDeck [total];
			newDeck.RemoveAt (total--);
			last = (int[])newDeck [total];
			newDeck.RemoveAt (total--);

			SetImages ();
			Animation = animation.GetComponent<Animation>();
			AdminGoogle.Instancia.MostrarBanner();
			AdminGoogle.Instancia.CargarVideo();
			break;
			//MODO MULTIJUGADOR
		case 1:
			// Each element's x and y scale shrinks by 0.1, it turns 90 degrees about the z axis,
			// and it moves to the local position of its reference object.
			TopCard.transform.localScale -= new Vector3(.1f,.1f,0);
			TopCard.transform.Rotate(new Vector3(0, 0, 90));
			Vector3 posición = ReferenciaA.GetComponent<RectTransform>().localPosition;
			TopCard.transform.localPosition = posición;

			BotCard.transform.localScale -= new Vector3(.1f,.1f,0);
			BotCard.transform.Rotate(new Vector3(0, 0, 90));
			posición = ReferenciaB.GetComponent<RectTransform>().localPosition;
			BotCard.transform.localPosition = posición;

			Timer.transform.Rotate(new Vector3(0, 0, 90));
			posición = ReferenciaC.GetComponent<RectTransform>().localPosition;
			Timer.transform.localPosition = posición;

			pauseButton.transform.Rotate(new Vector3(0, 0, 90));
			posición = ReferenciaD.GetComponent<RectTransform>().localPosition;
			pauseButton.transform.localPosition = posición;

			// After InstanceDeck each player's deck holds 28 cards at indices 0 to 27, so 27 is
			// the top card. Dealing it leaves 27 cards in each deck.
			total = 27;
			total2 = 27;
			initDeck ();
			InstanceDeck (57);

			inGame = (int[])newDeck [total];
			inGame2 = (int[])newDeck2 [total2];
			newDeck.RemoveAt (total--);
			newDeck2.RemoveAt (total2--);

			SetMultiPlayerImages ();
			AdminGoogle.Instancia.MostrarBanner();
			AdminGoogle.Instancia.CargarVideo();
			break;
		}
	}

	void Update(){
	}

	/// <summary>
	/// Shuffles by repeatedly picking a random remaining card, appending it to the target deck,
	/// removing it from standardDeck and shrinking size. Every card is drawn once with no repeats,
	/// provided size equals standardDeck.Count.
	/// </summary>
	void InstanceDeck(int size){
		System.Random rand = new System.Random();
		int index;
		int cont = 0;
		int origSize = size;

		switch(PlayerPrefs.GetInt("GameMode")){
		case 0:
			for(int i = 0 ; i < origSize; i++){
				// With size 57 the index spans 0 to 56. On the last pass size is 1, so the index
				// is always 0.
				index = rand.Next() % size;
				newDeck.Add(standardDeck[index]);
				standardDeck.RemoveAt(index);
				size --;
			}
			break;
		case 1:
			// Copies all 57 card references into standardDeck2 before the shuffle empties
			// standardDeck.
			for(int j = 0 ; j < 57; j++){
				standardDeck2.Add(standardDeck[j]);
			}
			// Each of the 28 passes deals one card to newDeck2 and then one to newDeck. That deals
			// 56 of the 57 cards, 28 to each deck, and leaves one card in standardDeck. size ends
			// at 1, so the modulo never divides by zero.
			for(int i = 0 ; i < 28; i++){
				index = rand.Next() % size;
				newDeck2.Add(standardDeck[index]);
				standardDeck.RemoveAt(index);
				size --;

				index = rand.Next() % size;
				newDeck.Add(standardDeck[index]);
				standardDeck.RemoveAt(index);
				print(index+" "+cont);
				size --;
			}
			break;
		}
	}

	/// <summary>
	/// Single-player refresh: the upper row shows last and the lower row shows inGame, each card's
	/// eight symbols mapped to sprites in card order.
	/// </summary>
	void SetImages(){
		for(int i = 0; i < 8; i++){
			Bup[i].GetComponentInChildren<Image>().sprite = Sprites[last[i] - 1];
		}
		for(int j = 0; j < 8; j++){
			Bdown[j].GetComponentInChildren<Image>().sprite = Sprites[inGame[j] - 1];
		}
	}

	/// <summary>
	/// Must run before SetImages, so the clones keep the previous pair's sprites.
	/// </summary>
	void SetImagesClon(){
		for(int i = 0; i < 8; i++){
			BupClon[i].GetComponentInChildren<Image>().sprite = Bup[i].GetComponentInChildren<Image>().sprite;
		}
		for(int j = 0; j < 8; j++){
			BdownClon[j].GetComponentInChildren<Image>().sprite = Bdown[j].GetComponentInChildren<Image>().sprite;
		}
	}

	/// <summary>
	/// Two-player refresh: the upper player's card inGame2 goes on Bup and the lower player's card
	/// inGame goes on Bdown.
	/// </summary>
	void SetMultiPlayerImages(){
		for(int i = 0; i < 8; i++){
			Bup[i].GetComponentInChildren<Image>().sprite = Sprites[inGame2[i] - 1];
		}
		for(int j = 0; j < 8; j++){
			Bdown[j].GetComponentInChildren<Image>().sprite = Sprites[inGame[j] - 1];
		}
	}

	/// <summary>
	/// Checks whether the tapped image obj appears among the Bup images, deciding the match by
	/// sprite reference equality. The img1 to img8 handlers pass Bdown buttons here.
	/// </summary>
	public void CheckUp(GameObject obj){
		switch(PlayerPrefs.GetInt("GameMode")){
			//MODO INDIVIDUAL
		case 0:
			correct = false;

			for(int i=0;i<8;i++){
				if(Bup[i].GetComponentInChildren<Image>().sprite == obj.GetComponentInChildren<Image>().sprite){
					Timer.GetComponent<Timer>().hits ++;
					// When the deck is empty, the match ends the game instead of drawing. With 55
					// cards left after the deal, the 56th match stops the timer.
					if(newDeck.Count > 0){
						// On a match the lower card moves up and the next card is drawn from the
						// end of the deck. Two cards share exactly one symbol, so the comparison
						// stops at the first match: the images it would go on to compare are
						// already the new cards'.
						last = inGame; 
						inGame = (int[])newDeck [total];
						newDeck.RemoveAt (total);
						total--;

						Puntaje.GetComponent<Puntaje>().Match();
						Sounds.GetComponent<sounds>().Correct();
						correct = true;
						animation.SetActive(true);
						SetImagesClon();
						SetImages ();
						Animation.Play();

						// TurnOffAnimation hides the animation object 0.2 seconds later.
						Invoke("TurnOffAnimation", 0.2f);
					}
					else{ //si en la lista no hay más cartas entonces la partida termina
						correct = true;
						Timer.GetComponent<Timer>().hasEnded = true;
						Timer.GetComponent<Timer>().inProgress = false;
					}
					break;
				}
			}

			if(correct == false){ //aquí se penaliza en caso de que el usuario elija una carta que no etá en juego
				Sounds.GetComponent<sounds>().Wrong();
				Puntaje.GetComponent<Puntaje>().Mismatch();
			}
			break;
			//MODO MULTIJUGADOR
		case 1:
			correct = false;

			for(int i=0;i<8;i++){
				if(Bup[i].GetComponentInChildren<Image>().sprite == obj.GetComponentInChildren<Image>().sprite){
					// A lower player's match appends their current card to the upper player's deck
					// and draws their next card from the front. newDeck shrinks by one and
					// newDeck2 grows by one.
					if(newDeck.Count > 0){
						newDeck2.Add(inGame);
						inGame = (int[])newDeck [0];
						newDeck.RemoveAt (0);
						total--;

						Puntaje.GetComponent<Puntaje>().MatchBot();
						Sounds.GetComponent<sounds>().Correct();
						correct = true;
						SetMultiPlayerImages ();
					}
					else{ //si en la lista no hay más cartas entonces la partida termina
						correct = true;
						Timer.GetComponent<Timer>().hasEnded = true;
						Timer.GetComponent<Timer>().inProgress = false;
					}
					break;
				}
			}

			// A miss in two-player mode only plays the wrong sound; no score is deducted.
			if(correct == false){
				Sounds.GetComponent<sounds>().Wrong();
			}
			break;
		}
	}

	void TurnOffAnimation(){
		animation.SetActive(false);
	}

	/// <summary>
	/// Mirror of CheckUp: the tapped image is looked for among the Bdown images. The img9 to img16
	/// handlers pass Bup buttons here.
	/// </summary>
	public void CheckDown(GameObject obj){
		switch(PlayerPrefs.GetInt("GameMode")){
			//MODO INDIVIDUAL
		case 0:
			correct = false;

			for(int i=0;i<8;i++){
				if(Bdown[i].GetComponentInChildren<Image>().sprite == obj.GetComponentInChildren<Image>().sprite){
					Timer.GetComponent<Timer>().hits ++;
					if(newDeck.Count > 0) {
						last = inGame;
						inGame = (int[])newDeck [total];
						newDeck.RemoveAt (total);
						total--;

						Puntaje.GetComponent<Puntaje>().Match();
						Sounds.GetComponent<sounds>().Correct();
						correct = true;
						animation.SetActive(true);
						SetImagesClon();
						SetImages ();
						Animation.Play();

						Invoke("TurnOffAnimation", 0.2f);
					}
					else{ //si en la lista no hay más cartas entonces la partida termina
						correct = true;
						Timer.GetComponent<Timer>().hasEnded = true;
						Timer.GetComponent<Timer>().inProgress = false;
					}
					break;
				}
			}

			if(correct == false){
				Sounds.GetComponent<sounds>().Wrong();
				Puntaje.GetComponent<Puntaje>().Mismatch();
			}
			break;
			//MODO MULTIJUGADOR
		case 1:
			correct = false;

			for(int i=0;i<8;i++){
				if(Bdown[i].GetComponentInChildren<Image>().sprite == obj.GetComponentInChildren<Image>().sprite){
					// An upper player's match appends their card inGame2 to newDeck and draws the
					// next card from the front of newDeck2. When newDeck2 is empty, the match ends
					// the game instead.
					if(newDeck2.Count > 0){
						newDeck.Add(inGame2);
						inGame2 = (int[])newDeck2 [0];
						newDeck2.RemoveAt (0);
						total2--;

						Puntaje.GetComponent<Puntaje>().MatchTop();
						Sounds.GetComponent<sounds>().Correct();
						correct = true;
						SetMultiPlayerImages ();
					}
					else{ //si en la lista no hay más cartas entonces la partida termina
						correct = true;
						Timer.GetComponent<Timer>().hasEnded = true;
						Timer.GetComponent<Timer>().inProgress = false;
					}
					break;
				}
			}

			if(correct == false){
				Sounds.GetComponent<sounds>().Wrong();
			}
			break;
		}
	}

	//ESTO ES DE MULTIJUGADOR PC A PC
	public void FinJuego(){
		// Ends a two-player game. It hides both cards, shows the end box, and enlarges both score
		// displays by adding 1 to their x and y scale. It also shifts their world positions.
		TopCard.SetActive(false);
		BotCard.SetActive(false);
		//ACTIVAR VENTANAD DE FINJUEGO
		MPEB.SetActive(true);

		//puntajes a tamaño grande
		scorePlayer2.transform.localScale += new Vector3(1, 1, 0);
		scorePlayer2.transform.position += new Vector3(450, -120, 0);

		scorePlayer1.transform.localScale += new Vector3(1, 1, 0);
		scorePlayer1.transform.position += new Vector3(450, -190, 0);

		// The result compares the number of cards left in the two decks. EndText is the upper
		// player's (newDeck2) and EndText2 the lower player's (newDeck); each match gives a card
		// away, so the player with fewer cards wins. Equal counts give a draw.
		if(newDeck.Count == newDeck2.Count){
			// lang 1 selects the Spanish strings and lang 0 the English ones. Any other value
			// leaves both texts unchanged.
			if(PlayerPrefs.GetInt("lang") == 1){
				EndText.text = "Empate";
				EndText2.text = "Empate";
			}
			if(PlayerPrefs.GetInt("lang") == 0){
				EndText.text = "Draw";
				EndText2.text = "Draw";
			}
		}
		// For example, 20 cards left in newDeck and 18 in newDeck2 make EndText read Winner and
		// EndText2 read Loser.
		if(newDeck.Count > newDeck2.Count){
			if(PlayerPrefs.GetInt("lang") == 1){
				EndText.text = "Ganador";
				EndText2.text = "Perdedor";
			}
			if(PlayerPrefs.GetInt("lang") == 0){
				EndText.text = "Winner";
				EndText2.text = "Loser";
			}
		}
		if(newDeck.Count < newDeck2.Count){
			if(PlayerPrefs.GetInt("lang") == 1){
				EndText.text = "Perdedor";
				EndText2.text = "Ganador";
			}
			if(PlayerPrefs.GetInt("lang") == 0){
				EndText.text = "Loser";
				EndText2.text = "Winner";
			}
		}
	}



	/// <summary>
	/// Button handlers ignore their string argument. img1 to img8 check a lower-row image against
	/// the upper card; img9 to img16 check an upper-row image against the lower card.
	/// </summary>
	public void img1(string LevelName){
		CheckUp(Bdown[0]);
	}
	public void img2(string LevelName){
		CheckUp( Bdown[1]);
	}
	public void img3(string LevelName){
		CheckUp(Bdown[2]);
	}
	public void img4(string LevelName){
		CheckUp(Bdown[3]);
	}
	public void img5(string LevelName){
		CheckUp(Bdown[4]);
	}
	public void img6(string LevelName){
		CheckUp(Bdown[5]);
	}
	public void img7(string LevelName){
		CheckUp(Bdown[6]);
	}
	public void img8(string LevelName){
		CheckUp(Bdown[7]);
	}
	public void img9(string LevelName){
		CheckDown(Bup[0]);
	}
	public void img10(string LevelName){
		CheckDown( Bup[1]);
	}
	public void img11(string LevelName){
		CheckDown(Bup[2]);
	}
	public void img12(string LevelName){
		CheckDown(Bup[3]);
	}
	public void img13(string LevelName){
		CheckDown(Bup[4]);
	}
	public void img14(string LevelName){
		CheckDown(Bup[5]);
	}
	public void img15(string LevelName){
		CheckDown(Bup[6]);
	}
	public void img16(string LevelName){
		CheckDown(Bup[7]);
	}

	/// <summary>
	/// Builds 57 ordered cards of eight symbol numbers each, all between 1 and 57, and appends them
	/// to standardDeck. Each call appends another 57 cards, and Start calls it once, just before
	/// InstanceDeck(57).
	/// </summary>
	private void initDeck(){
		int [] n1 = new int [] {1,6,12,14,23,33,40,48};
		int [] n2 = new int [] {1,7,15,17,18,28,32,45};
		int [] n3 = new int [] {7,8,9,14,16,20,52,56};
		int [] n4 = new int [] {1,25,27,30,31,41,49,56};
		int [] n5 = new int [] {5,13,32,33,39,50,56,57};
		int [] n6 = new int [] {7,13,23,41,42,46,47,54};
		int [] n7 = new int [] {5,9,12,21,29,30,45,47};
		int [] n8 = new int [] {16,22,24,25,28,33,47,51};
		int [] n9 = new int [] {2,4,16,19,23,27,45,57};
		int [] n10 = new int [] {13,24,36,40,43,45,49,52};
		int [] n11 = new int [] {6,8,19,32,47,49,53,55};
		int [] n12 = new int [] {4,7,12,25,35,36,39,53};
		int [] n13 = new int [] {14,18,19,24,30,34,39,46};
		int [] n14 = new int [] {4,14,22,26,29,32,41,43};
		int [] n15 = new int [] {2,17,24,29,42,48,53,56};
		int [] n16 = new int [] {8,15,27,29,33,36,44,46};
		int [] n17 = new int [] {3,5,8,17,23,25,34,43};
		int [] n18 = new int [] {8,26,28,30,35,40,42,57};
		int [] n19 = new int [] {11,15,22,23,30,50,52,53};
		int [] n20 = new int [] {3,4,9,11,18,33,42,49};
		int [] n21 = new int [] {1,2,3,26,39,44,47,52};
		int [] n22 = new int [] {11,12,19,28,43,44,54,56};
		int [] n23 = new int [] {3,6,10,22,35,45,46,56};
		int [] n24 = new int [] {7,21,22,34,44,48,49,57};
		int [] n25 = new int [] {2,11,20,21,25,32,40,46};
		int [] n26 = new int [] {1,4,8,10,21,24,50,54};
		int [] n27 = new int [] {2,8,12,13,18,22,31,37};
		int [] n28 = new int [] {3,16,30,32,36,37,48,54};
		int [] n29 = new int [] {9,23,24,31,32,35,38,44};
		int [] n30 = new int [] {6,18,25,29,38,52,54,57};
		int [] n31 = new int [] {9,17,22,27,39,40,54,55};
		int [] n32 = new int [] {3,12,15,20,24,41,55,57};
		int [] n33 = new int [] {4,5,28,31,46,48,52,55};
		int [] n34 = new int [] {2,5,14,15,35,49,51,54};
		int [] n35 = new int [] {20,26,31,33,34,45,53,54};
		int [] n36 = new int [] {4,6,13,17,20,30,44,51};
		int [] n37 = new int [] {10,12,27,32,34,42,51,52};
		int [] n38 = new int [] {10,11,14,17,31,36,47,57};
		int [] n39 = new int [] {9,10,13,15,19,25,26,48};
		int [] n40 = new int [] {5,10,16,18,40,41,44,53};
		int [] n41 = new int [] {18,21,23,26,36,51,55,56};
		int [] n42 = new int [] {6,15,16,21,31,39,42,43};
		int [] n43 = new int [] {1,11,13,16,29,34,35,55};
		int [] n44 = new int [] {3,7,19,29,31,40,50,51};
		int [] n45 = new int [] {1,9,37,43,46,51,53,57};
		int [] n46 = new int [] {14,25,37,42,44,45,50,55};
		int [] n47 = new int [] {18,20,27,35,43,47,48,50};
		int [] n48 = new int [] {12,16,17,26,38,46,49,50};
		int [] n49 = new int [] {17,19,21,33,35,37,41,52};
		int [] n50 = new int [] {2,7,10,30,33,38,43,55};
		int [] n51 = new int [] {3,13,14,21,27,28,38,53};
		int [] n52 = new int [] {2,6,9,28,34,36,41,50};
		int [] n53 = new int [] {5,6,7,11,24,26,27,37};
		int [] n54 = new int [] {1,5,19,20,22,36,38,42};
		int [] n55 = new int [] {4,15,34,37,38,40,47,56};
		int [] n56 = new int [] {8,11,38,39,41,45,48,51};
		int [] n57 = new int [] {10,20,23,28,29,37,39,49};

		// Insertion order does not affect play, because InstanceDeck shuffles the whole list.
		standardDeck.Add (n1);
		standardDeck.Add (n2);
		standardDeck.Add (n3);
		standardDeck.Add (n4);
		standardDeck.Add (n5);
		standardDeck.Add (n6);
		standardDeck.Add (n7);
		standardDeck.Add (n8);
		standardDeck.Add (n9);
		standardDeck.Add (n10);
		standardDeck.Add (n11);
		standardDeck.Add (n12);
		standardDeck.Add (n13);
		standardDeck.Add (n14);
		standardDeck.Add (n15);
		standardDeck.Add (n16);
		standardDeck.Add (n17);
		standardDeck.Add (n18);
		standardDeck.Add (n19);
		standardDeck.Add (n20);
		standardDeck.Add (n21);
		standardDeck.Add (n22);
		standardDeck.Add (n23);
		standardDeck.Add (n24);
		standardDeck.Add (n25);
		standardDeck.Add (n26);
		standardDeck.Add (n27);
		standardDeck.Add (n28);
		standardDeck.Add (n29);
		standardDeck.Add (n30);
		standardDeck.Add (n31);
		standardDeck.Add (n32);
		standardDeck.Add (n33);
		standardDeck.Add (n34);
		standardDeck.Add (n35);
		standardDeck.Add (n36);
		standardDeck.Add (n37);
		standardDeck.Add (n38);
		standardDeck.Add (n39);
		standardDeck.Add (n40);
		standardDeck.Add (n41);
		standardDeck.Add (n42);
		standardDeck.Add (n43);
		standardDeck.Add (n44);
		standardDeck.Add (n45);
		standardDeck.Add (n46);
		standardDeck.Add (n47);
		standardDeck.Add (n48);
		standardDeck.Add (n49);
		standardDeck.Add (n50);
		standardDeck.Add (n51);
		standardDeck.Add (n52);
		standardDeck.Add (n53);
		standardDeck.Add (n54);
		standardDeck.Add (n55);
		standardDeck.Add (n56);
		standardDeck.Add (n57);
	}
}
