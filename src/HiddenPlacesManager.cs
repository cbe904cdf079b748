/*
 * Hides secret areas. At startup it gathers every object tagged HiddenPlaceTile, keeps their
 * sprite renderers, removes their box colliders and sets them to sorting order 3. It then fades
 * all of them out when a hidden-place trigger reports entry, and back in when it reports leaving.
 */
using UnityEngine;
public class HiddenPlacesManager : MonoBehaviour {
private SpriteRenderer[] _sprites;
void Awake(){
	var _tiles=GameObject.FindGameObjectsWithTag("HiddenPlaceTile");
	if(_tiles.Length>0){
	_sprites=new SpriteRenderer[_tiles.Length];
		for (int i = 0; i < _tiles.Length; i++) {
			_sprites[i]=_tiles[i].GetComponent<SpriteRenderer>();
			if(_sprites[i].GetComponent<BoxCollider2D>()){
				Destroy(_sprites[i].GetComponent<BoxCollider2D>());
			}
			_sprites[i].sortingOrder=3;
		}
	}
}
void Start(){
	ParentToSelectedObject.ParentToObjectWithTag(transform,"Managers");
}
void OnEnable(){
	HiddenPlaceTrigger.OnEnterHiddenPlace+=HiddenPlaceActivate;
}
void OnDisable(){
	HiddenPlaceTrigger.OnEnterHiddenPlace-=HiddenPlaceActivate;
}
void Fade(bool active){
	if(_sprites==null || _sprites.Length==0){
		return;
	}
	// True fades the covering tiles to alpha 0 over 0.25 s, and false fades them back to 1, both
	// with Hermite easing.
	if(active){
		StartCoroutine(SpriteFade.FadeAlphaTo(_sprites, 0f, 0.25f,true,InterpolationType.Hermite));
	}else{
		StartCoroutine(SpriteFade.FadeAlphaTo(_sprites, 1f, 0.25f,true,InterpolationType.Hermite));
	}
}
void HiddenPlaceActivate(bool isActive){
	Fade(isActive);
}
}
