/*
 * Wraps one image file path and loads the file into a texture only on first use, through the
 * texture2D getter or load. unload destroys that texture, so the next access reads the file from
 * disk again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AlbumPhoto {
	ExtendedTexture2D _texture2D;
	string fileLocation;

	public AlbumPhoto(string fileLocation) {
		this.fileLocation = fileLocation;
	}

	public ExtendedTexture2D texture2D { 
		get {
			if(_texture2D == null){
				load();
			}
			return _texture2D;
		}
	}

	public void load(){
		if(_texture2D == null){
			byte[] fileData = File.ReadAllBytes(fileLocation);
			// The texture starts at screen size, but LoadImage resizes it to the image's own
			// dimensions.
			_texture2D = new ExtendedTexture2D(Screen.width,Screen.height);
			_texture2D.pic.LoadImage(fileData);
			_texture2D.location = fileLocation;
		}
	}

	public void unload(){
		// Engine textures are not freed with their reference, so the loaded one is destroyed.
		if(_texture2D != null){
			Object.Destroy(_texture2D.pic);
		}
		_texture2D = null;
	}
}
