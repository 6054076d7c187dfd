/*
 * Keeps the ad unit and Play Games ids that the scene sets, and passes each call on to the ads or
 * Play Games plugin; Awake stores the object in the static Instancia, where it can be reached
 * without a reference. CargarVideo has to run before MostrarVideo, which shows the video that
 * CargarVideo loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GooglePlayGames;

public class AdminGoogle : MonoBehaviour {

	public static AdminGoogle Instancia;

	public string idBanner;
	public string idVideo;
	public string idLogroAciertos;
	public string idLogroPartidas;
	public string idTablaPuntos;
	public string idTablaTiempo;

	InterstitialAd video;

	void Awake(){
		Instancia = this;
	}

	public void MostrarBanner(){
		BannerView banner = new BannerView(idBanner, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest.Builder().Build());
	}

	public void CargarVideo(){
		video = new InterstitialAd(idVideo);
		video.LoadAd(new AdRequest.Builder().Build());
	}

	public void MostrarVideo(){
		if(video.IsLoaded()){
			video.Show();
		}
	}

	public void RecibirInfoHits(int hits){
		PlayGamesPlatform.Instance.IncrementAchievement(idLogroAciertos, hits, (bool ok) => {});
	}

	public void RecibirInfoPartidas(int partidas){
		PlayGamesPlatform.Instance.IncrementAchievement(idLogroPartidas, partidas, (bool ok) => {});
	}

	public void RecibirInfoPuntos(int puntos){
		PlayGamesPlatform.Instance.ReportScore(puntos, idTablaPuntos, (bool ok) => {});
	}

	/// <summary>
	/// Time leaderboards take milliseconds.
	/// </summary>
	public void RecibirInfoTiempo(float segundos){
		// 2.5 s becomes 2500, and the cast drops any fraction of a millisecond.
		PlayGamesPlatform.Instance.ReportScore((long)(segundos * 1000), idTablaTiempo, (bool ok) => {});
	}
}
