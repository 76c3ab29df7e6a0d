/*
 * Paints a shape with an image held as bytes, placing it according to a position type: tiled,
 * cropped to cover, fitted inside, stretched, or kept at its own size. Setting ImageBytes decodes
 * the bytes into the Image that GetBrush uses. Every brush is built with a color matrix whose
 * alpha comes from Transparency. Path is only stored, and it is serialized under that name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition
{
	[Serializable]
	[DataContract]
	class PictureTextureInterior : Painter, IPictureTextureInterior
	{
		[DataMember(Name = "ImagePositionType")]
		ImagePositionType _imagePositionType;

		[DataMember(Name = "Path")] 
		string _path;

		[DataMember(Name = "DefaultCenter")]
		public bool HasCommonCenter { get; set; }

		[DataMember(Name = "Enabled")] 
		private bool _isEnabled = true;

		[DataMember(Name = "Transparency")]
		float _transparency;

		/// <summary>
		/// These fields are not data members. Data-contract deserialization calls the ImageBytes
		/// setter for its member, and that setter rebuilds both fields.
		/// </summary>
		Image _image;
		byte[] _imageBytes;

		public PictureTextureInterior(IColorTable colorTable, byte[] imageBytes, ImagePositionType imagePositionType, string path)
			: base(colorTable)
		{
			ImageBytes = imageBytes;
			ImagePositionType = imagePositionType;
			Path = path;
		}

		
		[DataMember(Name = "ImageBytes")]
		public byte[] ImageBytes
		{
			get { return _imageBytes; }
			set 
			{ 
				_imageBytes = value;
				// Null or empty bytes give a blank 10 by 10 bitmap, so GetBrush still has an image
				// to measure.
				if ( (_imageBytes == null) || ( _imageBytes.Length == 0) )
				{
					_image = new Bitmap(10,10);
					return;
				}
				// The stream is not disposed because GDI+ needs the stream of an image loaded with
				// FromStream to stay open for the image's lifetime.
				_image = Image.FromStream(new MemoryStream(_imageBytes, false));
			}
		}

		public Image Image
		{
			get
			{
				return _image;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value;
			}
		}

		public ImagePositionType ImagePositionType
		{
			get
			{ 
				return _imagePositionType; 
			}
			set 
			{ 
				_imagePositionType = value; 
			}
		}
	
		public InteriorDefinitionType InteriorDefinitionType
		{
			get
			{
				return InteriorDefinitionType.Image;
			}
		}

		public bool Enabled 
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				_isEnabled = value;
			}
		}

		public float Transparency
		{
			get
			{
				return _transparency;
			}
			set
			{
				_transparency = value;
			}
		}
	
		public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
		{
			// The image is dropped, and the solid interior is built from color index 0.
			return interiorFactory.CreateSimple(new ColorIndex(0));
		}

		public override Pen GetPen(Graphics graphics, GraphicsPath shapePath)
		{
			return Pens.Transparent.Clone() as Pen;
		}

		public override Brush GetBrush(Graphics graphics, GraphicsPath shapePath)
		{
			GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
			// These pixel bounds serve as the source rectangle for each positioned brush and as
			// the size that the scales below compare against the shape.
			RectangleF imageRect = _image.GetBounds(ref graphicsUnit);
			RectangleF shapePathBoundsRect = shapePath.GetBounds();
			PointF shapePathCenter = new PointF(shapePathBoundsRect.Left + shapePathBoundsRect.Width/2, shapePathBoundsRect.Top + shapePathBoundsRect.Height/2);
			PointF imageCenter = new PointF(imageRect.Left + imageRect.Width/2, imageRect.Top + imageRect.Height/2);

			// For example, a Transparency of 0 gives alpha 1 (opaque), and a Transparency of 0.25
			// gives alpha 0.75.
			ImageAttributes imageAttributes = GetImageAttributes(1 - _transparency);	

			switch (_imagePositionType )
			{

				
			// Tiles the image at its own size, starting at the shape's top-left corner instead of
			// the drawing origin.
			case ImagePositionType.Tile:
				TextureBrush textureBrushTile = new TextureBrush(_image, imageRect, imageAttributes);
				textureBrushTile.WrapMode = WrapMode.Tile;
				textureBrushTile.TranslateTransform(shapePathBoundsRect.Left, shapePathBoundsRect.Top);
				return textureBrushTile;

			case ImagePositionType.CropTo:
				TextureBrush textureBrushCropTo = new TextureBrush(_image, imageRect, imageAttributes);
				textureBrushCropTo.WrapMode = WrapMode.Clamp;
				float scaleOfCroppedRect;
				float widthScale = shapePathBoundsRect.Width/imageRect.Width;
				float heightScale = shapePathBoundsRect.Height/imageRect.Height;
				// The larger scale makes the image cover the whole shape, and the overflow is
				// clipped. For example, a 200x100 shape and a 100x100 image give scales 2 and 1,
				// so the scale is 2. The image becomes 200x200, centered on the shape, with 50 cut
				// off above and below.
				if (widthScale > heightScale) 
					scaleOfCroppedRect = widthScale;
				else
					scaleOfCroppedRect = heightScale;
				
				// ScaleTransform is prepended after this translation, so a point p maps to offset
				// + scale * p. With this offset, the scaled image center lands on the shape
				// center.
				textureBrushCropTo.TranslateTransform(shapePathCenter.X - imageCenter.X * scaleOfCroppedRect, shapePathCenter.Y - imageCenter.Y * scaleOfCroppedRect);
				textureBrushCropTo.ScaleTransform(scaleOfCroppedRect, scaleOfCroppedRect);
				return textureBrushCropTo;

			case ImagePositionType.Best:
				TextureBrush textureBrushBest = new TextureBrush(_image, imageRect, imageAttributes);
				textureBrushBest.WrapMode = WrapMode.Clamp;
				
				float scaleOfFitRect;
				float widthFitScale = shapePathBoundsRect.Width/imageRect.Width;
				float heightFitScale = shapePathBoundsRect.Height/imageRect.Height;
				// The smaller scale fits the whole image inside the shape. For the same 200x100
				// shape and 100x100 image, the scale is 1, which leaves 50 uncovered on the left
				// and right; Clamp paints nothing there.
				if (widthFitScale < heightFitScale) 
					scaleOfFitRect = widthFitScale;
				else
					scaleOfFitRect = heightFitScale;
				
				textureBrushBest.TranslateTransform(shapePathCenter.X - imageCenter.X * scaleOfFitRect, shapePathCenter.Y - imageCenter.Y * scaleOfFitRect);
				textureBrushBest.ScaleTransform(scaleOfFitRect, scaleOfFitRect);
				return textureBrushBest;

			case ImagePositionType.StretchTo:
				TextureBrush textureBrushStretchTo = new TextureBrush(_image, imageRect, imageAttributes);
				textureBrushStretchTo.WrapMode = WrapMode.Clamp;
				textureBrushStretchTo.TranslateTransform(shapePathBoundsRect.Left, shapePathBoundsRect.Top);
				// Each axis is scaled separately, so the image fills the bounds exactly and its
				// aspect ratio can change. For example, a 200x100 shape and a 100x100 image give a
				// scale of 2 by 1.
				textureBrushStretchTo.ScaleTransform(shapePathBoundsRect.Width/imageRect.Width, shapePathBoundsRect.Height/imageRect.Height);
				return textureBrushStretchTo;

				case ImagePositionType.Keep:
					TextureBrush textureBrushKeep = new TextureBrush(_image, imageRect, imageAttributes);
					textureBrushKeep.WrapMode = WrapMode.Clamp;
					// The image keeps its pixel size, and its center is moved onto the shape's
					// center.
					textureBrushKeep.TranslateTransform(shapePathCenter.X - imageCenter.X, shapePathCenter.Y - imageCenter.Y);
					return textureBrushKeep;

				default:
				// Any other value tiles the image from the drawing origin without the image
				// attributes, so Transparency has no effect on this brush.
				return new TextureBrush(_image, WrapMode.Tile);
			}
		}

		/// <summary>
		/// Only the alpha channel is multiplied by alpha. Gray pixels go through the same matrix as
		/// all other pixels.
		/// </summary>
		private ImageAttributes GetImageAttributes(float alpha)
		{
			

			// The fourth row scales only alpha, and the trailing 1 in the last row is the
			// homogeneous term that a 5x5 color matrix requires.
			float[][] colorMatrixElements = {
   											 new float[] {1, 0, 0, 0, 0},
                                             new float[] {0, 1, 0, 0, 0},
                                             new float[] {0, 0, 1, 0, 0},      
                                             new float[] {0, 0, 0, alpha, 0},       
                                             new float[] {0, 0, 0, 0, 1} };

			ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
			
		  	ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default);

			return imageAttributes;
		}

		public bool HasTransparentColors
		{
			// Reports false whatever Transparency is set to.
			get
			{
				return false;
			}
		}

	}
}
