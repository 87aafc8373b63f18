/*
 * Renders a building model from the floor, riser, stairs and void-polygon lists passed in by
 * View3DForm as a WPF 3D scene: textured floor slabs, translucent void prisms, walls with top-edge
 * lines, risers drawn as pipes, and stairs drawn as boxes or sloped flights. The slider handlers
 * call UpdateAndShowScene, which clears the viewport, places an orthographic camera from the
 * rotation, tilt and floor-height sliders, and has ShowScene rebuild the whole model group, scaled
 * by the zoom slider. Plan points are centered on modelRect and scaled onto a slab 10 units deep.
 * Heights become negative Y, which the shape builders turn back into positive height by
 * subtracting each position. Each model stores a description string in the EntityType property;
 * HitTest collects ray hits by distance, parses the nearest model's description for a riser,
 * stairs or floor id and a height, reports the matching floor through View3DForm.CallBack, and
 * redraws with the pick highlighted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Brush = System.Windows.Media.Brush;

namespace allatia.WPFViews
{
    /// <summary>
    /// Interaction logic for View3D.xaml
    /// </summary>
    internal sealed partial class View3D : UserControl
    {
        /// <summary>
        /// EntityType is registered with View3D as owner but set through SetValue on each
        /// GeometryModel3D, which any DependencyObject accepts. Every model built here stores its
        /// description string in it, and HitTest reads that string back to tell what was clicked.
        /// </summary>
        private static DependencyProperty entityTypeDP = DependencyProperty.Register("EntityType", typeof(string), typeof(View3D));
        /// <summary>
        /// Ray hits from the latest click, keyed by distance from the ray origin so the first entry
        /// is the nearest model. Cleared before each hit test and at the start of each rebuild.
        /// </summary>
        SortedList<double, GeometryModel3D> lastHitList = new SortedList<double, GeometryModel3D>();
        /// <summary>
        /// Id of the riser to draw highlighted, or -1 for none. HitTest sets it from a clicked
        /// description, and ShowScene compares it with each RiserId during the rebuild;
        /// pickedStairsId plays the same role for stairs.
        /// </summary>
        int pickedRiserId = -1;
        int pickedStairsId = -1;
        int pickedVoidPolygonId = -1;

        /// <summary>
        /// Each item is a dictionary of named attributes that are cast on read, so a missing key or
        /// a value of another type throws. Floors need FloorId, BaseHt, TopHt, Name, Bitmap and
        /// WallStrList. Risers and stairs carry a point list plus a FloorHtList with one entry per
        /// point, and void polygons carry FloorId, FloorName, FloorBaseHt and their point list.
        /// </summary>
        List<Dictionary<string, object>> floorList;
        List<Dictionary<string, object>> riserList;
        List<Dictionary<string, object>> stairsList;
        List<Dictionary<string, object>> voidPolygonList;
        /// <summary>
        /// Receives CallBack calls from HitTest with the double-click flag, the picked riser id,
        /// the picked stairs id and a floor id, with -1 in whichever id slots don't apply.
        /// </summary>
        View3DForm view3DForm;
        /// <summary>
        /// Plan-space rectangle whose center becomes the scene origin; its width and height set the
        /// factors that map plan points onto the slab built by Floor.
        /// </summary>
        System.Drawing.RectangleF modelRect;

        /// <summary>
        /// Rounded angle conversion factors; Stair uses RAD2DEG to turn an arctangent into degrees.
        /// </summary>
        public const double DEG2RAD = 0.0174533;
        public const double FOUR_PI = 6.28319;
        public const double HALF_PI = 1.5708;
        public const double PI_INV = 0.31831;
        public const double RAD2DEG = 57.2958;
        public const double RAD2REV = 0.159155;
        public const double REV2RAD = 6.28319;
        public const double THREE_PI = 9.42478;
        public const double TWO_PI = 6.28319;

        /// <summary>
        /// Slab thickness in scene units. Floor places its bottom face this far below its top, and
        /// createVoidPolygon extends its prism the same depth plus a small margin below the floor
        /// level.
        /// </summary>
        double floorWidth = 0.25;

        /// <summary>
        /// The four lists are kept by reference and read again on every rebuild and click, so later
        /// changes to their contents show up at the next redraw.
        /// </summary>
        public View3D(View3DForm view3DForm, RectangleF modelRect, List<Dictionary<string, object>> floorList, List<Dictionary<string, object>> riserList, List<Dictionary<string, object>> stairsList, List<Dictionary<string, object>> voidPolygonList)
        {
            InitializeComponent();
            this.view3DForm = view3DForm;
            this.modelRect = modelRect;
            this.floorList = floorList;
            this.riserList = riserList;
            this.stairsList = stairsList;
            this.voidPolygonList = voidPolygonList;
            // Starts at 1.36π radians, shown as 244 on the Rotation label; UpdateAndShowScene
            // takes the cosine and sine of this value to place the camera on a circle around the
            // vertical axis.
            sliderRotation.Value = 1.36 * Math.PI;

            sliderAngle.Value = 17;
            sliderScale.Value = 0.5;

            // The integer part of this slider is the number of floors drawn, counted from the
            // start of floorList. The 0.4 margins let the value reach 0 (no floors) and
            // floorList.Count (all floors), and the initial value shows every floor.
            sliderFloors.Minimum = -0.4;
            sliderFloors.Maximum = floorList.Count + 0.4;
            sliderFloors.LargeChange = 1.0;
            sliderFloors.SmallChange = 1.0;
            sliderFloors.Value = floorList.Count;

            // Sets the floor-height slider range before the zoom range is set. Neither step
            // triggers a redraw, because viewInititilized is still false.
            SetFloorHeightRiser();

            sliderScale.Minimum = 0.1;
            sliderScale.Maximum = 2.0;
            sliderScale.SmallChange = 0.1;
            sliderScale.LargeChange = 0.2;

            // From here on, slider changes rebuild the scene; this first call draws the initial
            // view once.
            viewInititilized = true;
            UpdateAndShowScene();
        }

        /// <summary>
        /// Gives the Floor Ht slider the span from the lowest BaseHt to the highest TopHt over all
        /// floors; for example, floors spanning 0–3 and 3–6 give a range of 0 to 6. The Horizontal
        /// slider is fixed to ±7 scene units.
        /// </summary>
        private void SetFloorHeightRiser()
        {
            sliderFloorHeight.Value = 0;
            // These start values act as "nothing found" markers: a floor only widens the range
            // when its TopHt is above -500 or its BaseHt is below 1000.
            double maxTopHt = -500;
            double minBaseHt = 1000;
            for (int i = 0; i < floorList.Count; i++)
            {
                Dictionary<string, object> floorAttribDict = floorList[i];
                double baseHt = (double)floorAttribDict["BaseHt"];
                double topHt = (double)floorAttribDict["TopHt"];
                if (topHt > maxTopHt)
                    maxTopHt = topHt;
                if (baseHt < minBaseHt)
                    minBaseHt = baseHt;
            }
            // With no floors, or with all heights beyond the markers, the unset ends fall back to
            // 10, so an empty floorList yields a range of 10 to 10.
            if (maxTopHt == -500)
                maxTopHt = 10;
            if (minBaseHt == 1000)
                minBaseHt = 10;

            sliderFloorHeight.Minimum = minBaseHt;
            sliderFloorHeight.Maximum = maxTopHt;
            sliderHorz.Minimum = -7;
            sliderHorz.Maximum = 7;
        }

        /// <summary>
        /// Stays false until the constructor finishes, so ValueChanged events raised while sliders
        /// are being set up don't rebuild the scene early.
        /// </summary>
        bool viewInititilized = false;
        /// <summary>
        /// Reads all sliders, derives the camera position and look-at point, refreshes the labels,
        /// and calls ShowScene to rebuild the entire model; nothing is updated in place.
        /// </summary>
        private void UpdateAndShowScene()
        {
            // Drops the previous model visual and any stale hits, since ShowScene adds a new
            // visual each time.
            myViewport3D.Children.Clear();
            lastHitList.Clear();

            // The camera sits on a circle of radius about 100 around the Y axis, and the int casts
            // drop the fractions. At the default of 1.36π, cos ≈ -0.426 and sin ≈ -0.905, giving X
            // = -42 and Z = -90.
            int xRotate = (int)(Math.Cos(sliderRotation.Value) * 100);
            int zRotate = (int)(Math.Sin(sliderRotation.Value) * 100);
            int angle = (int)sliderAngle.Value;
            // Camera height grows linearly with tilt, up to 1500 at the slider's maximum. With an
            // orthographic camera, distance doesn't change size, so this only sets the viewing
            // angle.
            double yHeight = ((double)angle / sliderAngle.Maximum) * 1500;

            Point3D pt3D = new Point3D(xRotate, yHeight, zRotate);

            // At full tilt, the horizontal offsets shrink by integer division to near zero, so the
            // camera looks almost straight down while LookDirection keeps a small horizontal part.
            // The default -42 and -90 become 0 and -1.
            if (sliderAngle.Value >= sliderAngle.Maximum)
            {
                pt3D.X = xRotate / 60;
                pt3D.Y = 1000;
                pt3D.Z = zRotate / 60;
            }
            // The look-at height is multiplied by the zoom because ShowScene scales the whole
            // model group by the same factor, which keeps the chosen floor height at the view
            // center.
            double floorHeight = sliderFloorHeight.Value * sliderScale.Value;
            // Converts the rotation to degrees for the label only; for example, 1.36π gives 244.8,
            // shown as 244.
            double xTrans2D = sliderRotation.Value * 180 / Math.PI;
            labelRot.Content = "Rotation: " + ((int)xTrans2D).ToString();
            labelAngle.Content = "Tilt: " + angle.ToString();
            labelScale.Content = "Zoom Scale: " + sliderScale.Value.ToString("F1");
            labelFloorHt.Content = "Floor Ht: " + sliderFloorHeight.Value.ToString("F1");
            labelHorz.Content = "Horizontal: " + sliderHorz.Value.ToString("F1");
            ShowScene(pt3D, new Point3D(0, floorHeight, 0));
        }

        /// <summary>
        /// The camera at cameraPos looks at lookAtPoint. Builds
        /// lights, risers, inner stairs, floors with their voids and walls, then outer stairs, all
        /// in one group scaled by the zoom slider.
        /// </summary>
        private void ShowScene(Point3D cameraPos, Point3D lookAtPoint)
        {
            Model3DGroup myModel3DGroup = new Model3DGroup();

            ModelVisual3D myModelVisual3D = new ModelVisual3D();


            //Add a camera to the scene
            var camera = new OrthographicCamera
            {
                Position = cameraPos,
                LookDirection = lookAtPoint - cameraPos,
                Width = 10.0,
            };
            // The orthographic camera has a fixed Width of 10 scene units; zoom is applied instead
            // by the scale transform at the end of ShowScene.
            myViewport3D.Camera = camera;

            //Create the lights for the scene
            AmbientLight myAmbientLight = new AmbientLight(System.Windows.Media.Color.FromRgb(255, 255, 255));
            // White ambient light plus a grey directional light shining along the view direction,
            // so faces turned toward the camera are lit most.
            DirectionalLight myDirLight = new DirectionalLight(System.Windows.Media.Color.FromRgb(192, 192, 192), camera.LookDirection);
            myModel3DGroup.Children.Add(myAmbientLight);
            myModel3DGroup.Children.Add(myDirLight);


            // The Horizontal slider shifts the model along the screen's horizontal axis for the
            // current rotation. Dividing by the zoom cancels the later scale transform, so a given
            // slider value moves the view the same amount at any zoom. Each point later has zTrans
            // subtracted from X and horizontalOffset added to Z.
            double horizontalOffset = Math.Cos(sliderRotation.Value) * sliderHorz.Value / sliderScale.Value;
            double zTrans = Math.Sin(sliderRotation.Value) * sliderHorz.Value / sliderScale.Value;
            // floorList[0] must exist. Its bitmap's aspect ratio sets the plan mapping used for
            // risers, walls and stairs, while each floor's slab and voids use that floor's own
            // bitmap.
            Dictionary<string, object> floorAttribDict = floorList[0];
            Bitmap floorBitmap = (Bitmap)floorAttribDict["Bitmap"];
            double widthToHeight = (double)floorBitmap.Width / (double)floorBitmap.Height;
            double modelCtrX = modelRect.X + modelRect.Width / 2f;
            double modelCtrY = modelRect.Y + modelRect.Height / 2f;
            // The plan rectangle maps to widthToHeight*10 units across and 10 units deep, the same
            // size Floor gives its slab. Example: a 2000×1000 bitmap and a 400-wide modelRect give
            // xMult = 0.05, so a point 100 units right of center lands at 5, half the 20-unit slab
            // length.
            double xMult = widthToHeight * 10.0 / modelRect.Width;
            double yMult = 10f / modelRect.Height;
            // Riser pipe cross-section in scene units; it is also the shortest horizontal run that
            // CreateRiser draws.
            double riserSize = 0.0625;

            // riser
            List<Point3D> ptList = new List<Point3D>();
            // Each riser point is paired with the FloorHtList entry at the same index, so that
            // list needs at least as many entries as RiserPtList. Base height becomes negative Y
            // here because the shape builders subtract positions, which turns it back into
            // positive height.
            for (int i = 0; i < riserList.Count; i++)
            {
                Dictionary<string, object> riserAttribDict = riserList[i];
                int riserId = (int)riserAttribDict["RiserId"];
                string riserEnterFloorName = (string)riserAttribDict["EnterFloorName"];
                string riserExitFloorName = (string)riserAttribDict["ExitFloorName"];
                List<System.Drawing.PointF> riserPtList = (List<System.Drawing.PointF>)riserAttribDict["RiserPtList"];
                List<KeyValuePair<int, Dictionary<string, object>>> riserFloorHtList = (List<KeyValuePair<int, Dictionary<string, object>>>)riserAttribDict["FloorHtList"];

                // The same point list is reused for every riser; CreateRiser finishes reading it
                // before the next Clear.
                ptList.Clear();
                for (int j = 0; j < riserPtList.Count; j++)
                {
                    System.Drawing.PointF pt = riserPtList[j];
                    KeyValuePair<int, Dictionary<string, object>> entry = riserFloorHtList[j];
                    double baseHt = (double)entry.Value["BaseHt"];
                    entry = riserFloorHtList[j];
                    double topHt = (double)entry.Value["TopHt"];
                    double x2D = (pt.X - modelCtrX) * xMult;
                    double y2D = (pt.Y - modelCtrY) * yMult;
                    // The plan's Y axis becomes negative Z, and zTrans and horizontalOffset apply
                    // the Horizontal slider shift.
                    ptList.Add(new Point3D(x2D - zTrans, -baseHt, -y2D + horizontalOffset));
                }
                // The riser's description, extended with ", curHt:" and a height by CreateRiser,
                // is the only link from a clicked model back to its riser id and height.
                bool hightLight = (riserId == pickedRiserId);
                CreateRiser(ptList, "riser #" + riserId + ", enterFloor:" + riserEnterFloorName + ", exitFloor:" + riserExitFloorName, riserSize, hightLight, ref myModel3DGroup);
            }

            // Interior stair flights (doOutside false) are added before the floors, and the
            // translucent outer stair boxes are added after them. WPF draws a group's children in
            // order, and a translucent surface only blends with what was drawn before it.
            ShowStairs(false, modelCtrX, modelCtrY, xMult, yMult, horizontalOffset, zTrans, ref myModel3DGroup);
            string labelFloorNameStr = "";
            // Draws floors from index 0 up to the count chosen on the Floors slider.
            // labelFloorNameStr ends up as the name of the last floor drawn, or empty when none is
            // drawn.
            for (int floorIdx = 0; floorIdx < floorList.Count; floorIdx++)
            {
                if (sliderFloors.Value <= 0)
                    continue;
                // Truncation sets the cut-off: a value of 2.3 draws floors 0 and 1, and a value of
                // 0.4 or less draws none.
                if ((int)sliderFloors.Value <= floorIdx)
                    continue;
                Dictionary<string, object> floorAttribDict2 = floorList[floorIdx];
                int floorId = (int)floorAttribDict2["FloorId"];
                double baseHt = (double)floorAttribDict2["BaseHt"];
                double topHt = (double)floorAttribDict2["TopHt"];
                string floorName = (string)floorAttribDict2["Name"];
                // Each floor uses its own bitmap and aspect ratio for its slab and its void
                // polygons.
                floorBitmap = (Bitmap)floorAttribDict2["Bitmap"];
                widthToHeight = (double)floorBitmap.Width / (double)floorBitmap.Height;
                string floorDescription = "Floor:" + floorName + ", baseHt:" + baseHt;


                // This floor's voids are added to the group before its slab.
                VoidPolygonForFloor(floorId, widthToHeight, horizontalOffset, zTrans, ref myModel3DGroup);
                // Position Y is -baseHt, so after Floor subtracts it the slab's top sits at
                // baseHt. Angle 0 leaves the slab unrotated, and its size of widthToHeight*10 by
                // 10 matches the plan mapping.
                myModel3DGroup.Children.Add(Floor(true, new Point3D(0 - zTrans, -baseHt, 0 + horizontalOffset), floorDescription, floorId, floorBitmap, 0, 10.0, widthToHeight * 10.0));

                // The Walls slider value becomes the alpha of every wall face and wall-top line on
                // this floor.
                byte alpha = (byte)sliderWalls.Value;
                List<String> wallStrList = (List<string>)floorAttribDict2["WallStrList"];
                List<WallData> wallDataList = new List<WallData>();
                if (wallStrList != null && wallStrList.Count > 0)
                {
                    foreach (var wallStr in wallStrList)
                    {
                        // Each wall is parsed from its JSON string; a null result is still added
                        // to wallDataList but draws nothing.
                        WallData wallData = WallData.FromJson(wallStr);
                        wallDataList.Add(wallData);
                        if (wallData != null)
                        {
                            double x1 = (wallData.Point1.X - modelCtrX) * xMult;
                            double y1 = (wallData.Point1.Y - modelCtrY) * yMult;
                            double x2 = (wallData.Point2.X - modelCtrX) * xMult;
                            double y2 = (wallData.Point2.Y - modelCtrY) * yMult;
                            // Wall heights are relative to the floor: with the floor position at
                            // -baseHt, Wall places the wall between baseHt + wallData.BaseHt and
                            // baseHt + wallData.TopHt. Every wall gets the same "Wall test"
                            // description, which HitTest only uses to clear picks.
                            myModel3DGroup.Children.Add(Wall(new Point3D(x1 - zTrans, -baseHt, -y1 + horizontalOffset), new Point3D(x2 - zTrans, -baseHt, -y2 + horizontalOffset), wallData.BaseHt, wallData.TopHt, "Wall test", 1, 0.0, 0.02, alpha));
                            // A thin dark bar along the wall's top edge at baseHt + TopHt, using
                            // the same alpha as the wall.
                            myModel3DGroup.Children.Add(Line(new Point3D(x1 - zTrans, -(baseHt + wallData.TopHt), -y1 + horizontalOffset), new Point3D(x2 - zTrans, -(baseHt + wallData.TopHt), -y2 + horizontalOffset), 0.03, alpha));
                        }
                    }
                }

                labelFloorNameStr = floorName;
            }
            labelFloors.Content = "Floor: " + labelFloorNameStr;

            // Outer stair boxes, added last for the draw-order reason given above.
            ShowStairs(true, modelCtrX, modelCtrY, xMult, yMult, horizontalOffset, zTrans, ref myModel3DGroup);


            // A single uniform scale on the whole visual implements zoom, which is why the look-at
            // height and the Horizontal shift were adjusted by the same factor.
            System.Windows.Media.Media3D.ScaleTransform3D scaleTransform3D = new System.Windows.Media.Media3D.ScaleTransform3D(new System.Windows.Media.Media3D.Vector3D(sliderScale.Value, sliderScale.Value, sliderScale.Value));
            myModelVisual3D.Transform = scaleTransform3D;
            myModelVisual3D.Content = myModel3DGroup;
            myViewport3D.Children.Add(myModelVisual3D);
        }

        /// <summary>
        /// Builds the translucent prisms for the void polygons of one floor. xTrans is the
        /// horizontal offset passed by ShowScene, and the plan mapping is recomputed with this
        /// floor's aspect ratio.
        /// </summary>
        private void VoidPolygonForFloor(int floorId, double widthToHeight, double xTrans, double zTrans, ref Model3DGroup modelGroup)
        {
            double modelCtrX = modelRect.X + modelRect.Width / 2f;
            double modelCtrY = modelRect.Y + modelRect.Height / 2f;
            double xMult = widthToHeight * 10.0 / modelRect.Width;
            double yMult = 10f / modelRect.Height;

            List<Point3D> ptList = new List<Point3D>();
            for (int i = 0; i < voidPolygonList.Count; i++)
            {
                Dictionary<string, object> voidPolyAttribDict = voidPolygonList[i];
                int voidPolygonId = (int)voidPolyAttribDict["VoidPolygonId"];
                string floorName = (string)voidPolyAttribDict["FloorName"];
                int voidPolyFloorId = (int)voidPolyAttribDict["FloorId"];
                // Voids that belong to other floors are skipped, so each void is drawn only with
                // its own floor.
                if (voidPolyFloorId != floorId)
                    continue;
                double baseHt = (double)voidPolyAttribDict["FloorBaseHt"];
                List<System.Drawing.PointF> voidPolygonPtList = (List<System.Drawing.PointF>)voidPolyAttribDict["VoidPolygonPtList"];

                ptList.Clear();
                for (int j = 0; j < voidPolygonPtList.Count; j++)
                {
                    System.Drawing.PointF pt = voidPolygonPtList[j];
                    double x2D = (pt.X - modelCtrX) * xMult;
                    double y2D = (pt.Y - modelCtrY) * yMult;
                    // Unlike riser, stairs and floor points, Y here is the positive FloorBaseHt,
                    // and X and Z are kept as they are, because createVoidPolygon doesn't subtract
                    // a position. Instead, the 180° rotation passed below negates X and Z, which
                    // lines the void up with the slab.
                    ptList.Add(new Point3D(x2D - zTrans, baseHt, -y2D + xTrans));
                }
                createVoidPolygon(ptList, "voidPolygon #" + voidPolygonId + ", voidPolygonFloor:" + floorName, 180.0, ref modelGroup);
            }
        }


        //=========
        //=========
        private double AngleFrom2Pts(double x1, double y1, double x2, double y2, out double dist)
        {
            // Returns the direction from the second point to the first in degrees, using x as the
            // reference axis, and returns the distance through dist. Results lie in [-90, 270),
            // and axis-aligned cases are handled separately so the division never uses a zero
            // divisor. Example: (0,0) and (1,1) give a quotient of 1 and atan 45°, plus 180
            // because the x difference is negative, so 225° with dist √2.
            double angle = 0.0;

            double PUp = x1 - x2;
            double PAcross = y1 - y2;
            dist = Math.Sqrt(PUp * PUp + PAcross * PAcross);
            // Identical points give angle 0 and dist 0.
            if (PAcross == 0.0 && PUp >= 0.0)
                angle = 0.0;
            else if (PAcross == 0.0 && PUp < 0.0)
                angle = 180.0;
            else if (PUp == 0.0 && PAcross >= 0.0)
                angle = 90.0;
            else if (PUp == 0.0 && PAcross < 0.0)
                angle = -90.0;
            else
            {
                double Quot = PAcross / PUp;
                double Theta = Math.Atan(Quot);
                // convert to degrees
                angle = Theta * 180.0 / Math.PI;
                // atan only covers -90° to 90°; adding 180 for a negative x difference selects the
                // other half-plane.
                if (PUp < 0.0)
                    angle = angle + 180.0;
            }

            return angle;
        }


        /// <summary>
        /// Draws a riser path as pipe segments. For each pair of consecutive points it draws a
        /// vertical pipe rising between levels, a horizontal pipe at the upper level when the
        /// points differ in plan, and, after the last pair, a short stub. Points carry Y = -height,
        /// so yLen = ptList[i-1].Y - ptList[i].Y is the rise from level i-1 to level i.
        /// </summary>
        private void CreateRiser(List<Point3D> ptList, string description, double riserSize, bool hightLight, ref Model3DGroup modelGroup)
        {
            // Horizontal runs sit this far below each upper level. Example with levels 0 and 3:
            // the vertical pipe spans 0 to 2.7, the horizontal pipe lies at 2.7, and the final
            // stub runs from 2.7 to 3.3.
            double riserGap = 0.3;
            for (int i = 1; i < ptList.Count; i++)
            {
                double yLen = ptList[i - 1].Y - ptList[i].Y;
                double dist = 0.0;
                // The arguments are passed as Z then X, which gives the plan direction between the
                // two points; Pipe turns this angle into a rotation about Y.
                double yAngle = AngleFrom2Pts(ptList[i - 1].Z, ptList[i - 1].X, ptList[i].Z, ptList[i].X, out dist);

                // A vertical pipe hangs from pos down by its length, and pos.Y = -height_i +
                // riserGap puts its top riserGap below level i. Later segments use the full rise,
                // so each runs from riserGap below level i-1 to riserGap below level i, meeting
                // the previous horizontal run.
                Point3D pos = new Point3D(ptList[i - 1].X, ptList[i].Y + riserGap, ptList[i - 1].Z);
                // The first segment starts at the first level itself, so it is shortened by the
                // gap.
                if (i == 1)
                {
                    double yLen1 = yLen - riserGap;

                    modelGroup.Children.Add(Pipe(false, pos, description + ", curHt:" + (-pos.Y), yAngle, riserSize, yLen1, hightLight));
                }
                else
                {
                    modelGroup.Children.Add(Pipe(false, pos, description + ", curHt:" + (-pos.Y), yAngle, riserSize, yLen, hightLight));
                }

                // After the last pair, a stub of twice riserGap at the final point joins the last
                // horizontal run to a point riserGap above the top level.
                if ((i + 1) == ptList.Count)
                {
                    double yLen3 = riserGap * 2;
                    pos.X = ptList[i].X;
                    pos.Z = ptList[i].Z;
                    pos.Y = ptList[i].Y - riserGap;
                    modelGroup.Children.Add(Pipe(false, pos, description + ", curHt:" + (-pos.Y), yAngle, riserSize, yLen3, hightLight));
                }

                // Horizontal runs no longer than the pipe width are skipped, so points stacked
                // vertically get no horizontal piece.
                if ((dist * 1.0) > riserSize)
                {
                    pos.Y = ptList[i].Y + riserGap;
                    modelGroup.Children.Add(Pipe(true, pos, description + ", curHt:" + (-pos.Y), yAngle, riserSize, dist, hightLight));
                }
            }
        }

        // pipe
        private GeometryModel3D Pipe(bool isHorizontal, Point3D position, string name, double angle, double width, double length, bool highLight)
        {
            // Builds a square-section box of the given width. Vertical boxes run from the origin
            // down by length along Y, and horizontal ones from the origin along negative X; all
            // corners are then shifted by -position. Horizontal runs are turned by angle - 90
            // about Y.
            double angle2 = angle - 90;
            double yOffSet = -length;
            GeometryModel3D model = new GeometryModel3D();
            MeshGeometry3D cube = new MeshGeometry3D();
            Point3DCollection tmpCorners = new Point3DCollection();
            model.SetValue(entityTypeDP, name);
            if (!isHorizontal)
            {
                tmpCorners.Add(new Point3D(-0.5 * width, 0 * yOffSet, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0.5 * width, 0 * yOffSet, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(-0.5 * width, 1 * yOffSet, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0.5 * width, 1 * yOffSet, -0.5 * width) - (Vector3D)position);

                tmpCorners.Add(new Point3D(-0.5 * width, 0 * yOffSet, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0.5 * width, 0 * yOffSet, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(-0.5 * width, 1 * yOffSet, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0.5 * width, 1 * yOffSet, 0.5 * width) - (Vector3D)position);
            }
            else
            {
                tmpCorners.Add(new Point3D(0 * yOffSet, -0.5 * width, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(1 * yOffSet, -0.5 * width, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0 * yOffSet, 0.5 * width, -0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(1 * yOffSet, 0.5 * width, -0.5 * width) - (Vector3D)position);

                tmpCorners.Add(new Point3D(0 * yOffSet, -0.5 * width, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(1 * yOffSet, -0.5 * width, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(0 * yOffSet, 0.5 * width, 0.5 * width) - (Vector3D)position);
                tmpCorners.Add(new Point3D(1 * yOffSet, 0.5 * width, 0.5 * width) - (Vector3D)position);
            }
            cube.Positions = tmpCorners;

            // Twelve triangles, two for each face of the box.
            Int32Collection cornerIndices = new Int32Collection();
            //front
            cornerIndices.Add(2); cornerIndices.Add(3); cornerIndices.Add(1);
            cornerIndices.Add(2); cornerIndices.Add(1); cornerIndices.Add(0);

            //back
            cornerIndices.Add(7); cornerIndices.Add(1); cornerIndices.Add(3);
            cornerIndices.Add(7); cornerIndices.Add(5); cornerIndices.Add(1);

            //left
            cornerIndices.Add(6); cornerIndices.Add(5); cornerIndices.Add(7);
            cornerIndices.Add(6); cornerIndices.Add(4); cornerIndices.Add(5);

            cornerIndices.Add(6); cornerIndices.Add(2); cornerIndices.Add(4);
            cornerIndices.Add(2); cornerIndices.Add(0); cornerIndices.Add(4);

            cornerIndices.Add(2); cornerIndices.Add(7); cornerIndices.Add(3);
            cornerIndices.Add(2); cornerIndices.Add(6); cornerIndices.Add(7);

            cornerIndices.Add(0); cornerIndices.Add(1); cornerIndices.Add(5);
            cornerIndices.Add(0); cornerIndices.Add(5); cornerIndices.Add(4);

            cube.TriangleIndices = cornerIndices;

            model.Geometry = cube;
            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            cube.TextureCoordinates = myTextureCoordinatesCollection;

            // Green normally, and yellow when this pipe belongs to the picked riser.
            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 190, 100));
            if (highLight)
                brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(225, 225, 0));
            DiffuseMaterial innerMaterial = new DiffuseMaterial(brush);
            model.Material = innerMaterial;


            // Only horizontal runs are rotated. The axis is vertical through -position, the start
            // of the run after the shift, so the run swings around its starting point.
            if (isHorizontal)
            {
                RotateTransform3D transform = new RotateTransform3D();
                transform.CenterX = -position.X;
                transform.CenterY = -position.Y;
                transform.CenterZ = -position.Z;
                Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle2);
                transform.Rotation = rotation;
                model.Transform = transform;
            }

            return model;
        }

        /// <summary>
        /// Converts each stairs entry to scene points the same way ShowScene converts riser points,
        /// scales its plan Width by xMult and Height by yMult, and passes everything to
        /// CreateStairs. doOutside selects between the box form and the flight form.
        /// </summary>
        private void ShowStairs(bool doOutside, double modelCtrX, double modelCtrY, double xMult, double yMult, double xTrans, double zTrans, ref Model3DGroup myModel3DGroup)
        {
            List<Point3D> ptList = new List<Point3D>();
            for (int i = 0; i < stairsList.Count; i++)
            {
                Dictionary<string, object> stairsAttribDict = stairsList[i];
                int stairsId = (int)stairsAttribDict["StairsId"];
                string stairsEnterFloorName = (string)stairsAttribDict["EnterFloorName"];
                string stairsExitFloorName = (string)stairsAttribDict["ExitFloorName"];
                double width2D = (double)stairsAttribDict["Width"] * xMult;
                double height2D = (double)stairsAttribDict["Height"] * yMult;
                double rotateAngle = (double)stairsAttribDict["RotateAngle"];
                // StairsType is compared as text: only an exact "SINGLE_STRAIGHT" gets a single
                // flight, and any other value is drawn as two flights with a landing.
                string stairsType = stairsAttribDict["StairsType"].ToString();
                bool stairDirectionIsUp = (bool)stairsAttribDict["StairDirectionIsUp"];

                List<System.Drawing.PointF> stairsPtList = (List<System.Drawing.PointF>)stairsAttribDict["StairsPtList"];
                List<KeyValuePair<int, Dictionary<string, object>>> stairsFloorHtList = (List<KeyValuePair<int, Dictionary<string, object>>>)stairsAttribDict["FloorHtList"];

                ptList.Clear();
                for (int j = 0; j < stairsPtList.Count; j++)
                {
                    System.Drawing.PointF pt = stairsPtList[j];
                    KeyValuePair<int, Dictionary<string, object>> entry = stairsFloorHtList[j];
                    double baseHt = (double)entry.Value["BaseHt"];
                    entry = stairsFloorHtList[j];
                    double topHt = (double)entry.Value["TopHt"];
                    double x2D = (pt.X - modelCtrX) * xMult;
                    double y2D = (pt.Y - modelCtrY) * yMult;
                    ptList.Add(new Point3D(x2D - zTrans, -baseHt, -y2D + xTrans));
                }
                // Stairs whose id matches the picked one are drawn yellow; 0.1 is the slab
                // thickness of each flight.
                bool hightLight = (stairsId == pickedStairsId);
                double stairThick = 0.1;
                CreateStairs(doOutside,
                    ptList, 
                    "stairs #" + stairsId + ", enterFloor:" + stairsEnterFloorName + ", exitFloor:" + stairsExitFloorName,
                    width2D, 
                    height2D, 
                    rotateAngle,
                    stairDirectionIsUp,
                    stairsType,
                    stairThick,
                    hightLight,
                    ref myModel3DGroup);
            }
        }

        /// <summary>
        /// Draws one set of stairs for each pair of consecutive points. With doOutside it adds a
        /// translucent box spanning the rise; otherwise it adds flight slabs whose slope Stair
        /// derives from the rise and the plan height. For up-direction stairs the turn angle gains
        /// 180°.
        /// </summary>
        private void CreateStairs(bool doOutside, List<Point3D> ptList, string description, double width2D, double height2D, double rotYAngle, bool stairDirectionIsUp, string stairsType, double stairThick, bool hightLight, ref Model3DGroup modelGroup)
        {
            double stairGap = 0.1;

            for (int i = 1; i < ptList.Count; i++)
            {
                double yLen = ptList[i - 1].Y - ptList[i].Y;
                double angle = rotYAngle;
                if (stairDirectionIsUp)
                    angle += 180;

                // With Y = -height, pos.Y = -height_i - stairGap puts the box top stairGap above
                // level i. ctrPos is halfway between the two levels and is the pivot for the
                // flights' Y rotation.
                Point3D pos = new Point3D(ptList[i - 1].X, ptList[i].Y - stairGap, ptList[i - 1].Z);

                Point3D ctrPos = new Point3D(pos.X, ptList[i].Y + yLen / 2, pos.Z);
                if (i == 1)
                {
                    // Stairs outside
                    if (doOutside)
                    {
                        // The first box is lengthened by the gap so it reaches down to the first
                        // level. For example, levels 0 and 3 give a box from 0 to 3.1, and a next
                        // level at 6 gives one from 3.1 to 6.1, so the boxes stack without gaps.
                        modelGroup.Children.Add(Stairs(true, pos, description + ", curHt:" + (-pos.Y), angle, width2D, height2D, yLen + stairGap, hightLight));
                    }
                    else if (stairsType == "SINGLE_STRAIGHT")
                    {
                        // One slab centered between the levels, rising the full yLen over the full
                        // plan height.
                        modelGroup.Children.Add(Stair(ctrPos, ctrPos, description + ", curHt:" + (-pos.Y), angle - 180, width2D, height2D, yLen, stairThick, false, hightLight));
                    }
                    else
                    {
                        // Two half-width flights, each rising half the height over three quarters
                        // of the plan height, joined by a flat landing at mid-height. Their Y
                        // rotations differ by 180° around ctrPos, and sideOffset, whose sign flips
                        // for up stairs, shifts both sideways from the centerline.
                        double sideOffset = width2D / 4;
                        if (stairDirectionIsUp)
                            sideOffset = -sideOffset;
                        Point3D ctrPos1 = new Point3D(pos.X - height2D / 6, ptList[i].Y + yLen / 4, pos.Z + sideOffset);
                        modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), rotYAngle - 180, width2D / 2, height2D - (4 * height2D / 16), yLen / 2, stairThick, false, hightLight));

                        double halfStairThick = stairThick / 2;
                        ctrPos1 = new Point3D(pos.X - height2D / 3, ptList[i].Y + yLen / 2 + halfStairThick, pos.Z);
                        // height2D 0 makes Stair skip the tilt, which gives a flat landing
                        // height2D/3 long, lifted by half a slab thickness.
                        modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), rotYAngle, width2D, 0, height2D / 3, stairThick, false, hightLight));

                        ctrPos1 = new Point3D(pos.X + height2D / 6, ptList[i].Y + 3 * yLen / 4, pos.Z + sideOffset);
                        // reverseStair subtracts 180° from this flight's tilt.
                        modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), rotYAngle, width2D / 2, height2D - (4 * height2D / 16), yLen / 2, stairThick, true, hightLight));
                    }
                }
                else if (doOutside)
                {
                    // Later boxes span exactly the rise, continuing from the top of the previous
                    // box.
                    modelGroup.Children.Add(Stairs(true, pos, description + ", curHt:" + (-pos.Y), angle, width2D, height2D, yLen, hightLight));
                }
                else if (stairsType == "SINGLE_STRAIGHT")
                {
                    modelGroup.Children.Add(Stair(ctrPos, ctrPos, description + ", curHt:" + (-pos.Y), angle - 180, width2D, height2D, yLen, stairThick, false, hightLight));
                }
                else
                {
                    // For later segments the flights are offset by a quarter of the stair width in
                    // X and 3/16 of the plan height in Z. They use angle rather than rotYAngle, so
                    // the up-direction 180° also applies here.
                    Point3D ctrPos1 = new Point3D(pos.X - width2D / 4, ptList[i].Y + yLen / 4, pos.Z + 3 * height2D / 16);
                    modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), angle - 180, width2D / 2, height2D - (4 * height2D / 16), yLen / 2, stairThick, false, hightLight));

                    double halfStairThick = stairThick / 2;
                    ctrPos1 = new Point3D(pos.X - height2D / 3, ptList[i].Y + yLen / 2 + halfStairThick, pos.Z);
                    modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), angle, width2D, 0, height2D / 3, stairThick, false, hightLight));

                    ctrPos1 = new Point3D(pos.X + width2D / 4, ptList[i].Y + 3 * yLen / 4, pos.Z + 3 * height2D / 16);
                    modelGroup.Children.Add(Stair(ctrPos1, ctrPos, description + ", curHt:" + (-pos.Y), angle, width2D / 2, height2D - (4 * height2D / 16), yLen / 2, stairThick, true, hightLight));
                }
            }
        }

        /// <summary>
        /// Center of the points' X/Z bounding box; Y is left at 0.
        /// </summary>
        private Point3D getCenterPoint(List<Point3D> ptList)
        {
            Point3D centerPt = new Point3D();
            double leftmost = double.MaxValue;
            double rightmost = double.MinValue;
            double topmost = double.MaxValue;
            double bottommost = double.MinValue;

            for (int i = 0; i < ptList.Count; i++)
            {
                if (ptList[i].X < leftmost)
                    leftmost = ptList[i].X;
                if (ptList[i].X > rightmost)
                    rightmost = ptList[i].X;
                if (ptList[i].Z < topmost)
                    topmost = ptList[i].Z;
                if (ptList[i].Z > bottommost)
                    bottommost = ptList[i].Z;
            }
            centerPt.X = leftmost + (rightmost - leftmost) / 2;
            centerPt.Z = topmost + (bottommost - topmost) / 2;
            return centerPt;
        }

        /// <summary>
        /// Builds a translucent prism for one void polygon: one quad per edge for the sides, then
        /// triangle fans from the bounding-box center for the top and bottom caps. The polygon
        /// needs at least one point, and its edges wrap from the last point back to the first.
        /// Every part gets the same description and the same rotation about the Y axis.
        /// </summary>
        private void createVoidPolygon(List<Point3D> voidPolygonPtList, string description, double angle, ref Model3DGroup modelGroup)
        {
            double leftmost = double.MaxValue;
            double rightmost = double.MinValue;
            double topmost = double.MaxValue;
            double bottommost = double.MinValue;

            // outside
            double highDY = voidPolygonPtList[0].Y + 0.01;
            // The prism runs from 0.01 above the given level to floorWidth + 0.01 below it, so it
            // just encloses a slab whose top is at that level. Only the first point's Y is used.
            double lowDY = voidPolygonPtList[0].Y - (this.floorWidth + 0.01);
            for (int i = 0; i < voidPolygonPtList.Count; i++)
            {
                MeshGeometry3D myMeshGeometry3D = new MeshGeometry3D();
                int nextIdx = i;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, highDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, lowDY, voidPolygonPtList[nextIdx].Z));
                nextIdx++;
                // Wrapping to index 0 closes the polygon with the edge from the last point back to
                // the first.
                if (nextIdx == voidPolygonPtList.Count)
                    nextIdx = 0;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, lowDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, highDY, voidPolygonPtList[nextIdx].Z));
                // Two triangles per side: top-current, bottom-next, bottom-current; and
                // top-current, top-next, bottom-next.
                myMeshGeometry3D.TriangleIndices.Add(0);
                myMeshGeometry3D.TriangleIndices.Add(2);
                myMeshGeometry3D.TriangleIndices.Add(1);
                myMeshGeometry3D.TriangleIndices.Add(0);
                myMeshGeometry3D.TriangleIndices.Add(3);
                myMeshGeometry3D.TriangleIndices.Add(2);

                Brush brush2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
                // At 10% opacity, the slab and anything beneath it stay visible through the void.
                brush2.Opacity = 0.1;
                DiffuseMaterial insideMaterial2 = new DiffuseMaterial(brush2);
                GeometryModel3D model3d = new GeometryModel3D(myMeshGeometry3D, insideMaterial2);
                model3d.SetValue(entityTypeDP, description);

                // With the 180° passed by VoidPolygonForFloor, this maps (x, z) to (-x, -z) about
                // the origin.
                Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
                RotateTransform3D transform = new RotateTransform3D(rotation);
                model3d.Transform = transform;

                modelGroup.Children.Add(model3d);

                // The bounding box is gathered in the same pass and gives the cap centers.
                if (voidPolygonPtList[i].X < leftmost)
                    leftmost = voidPolygonPtList[i].X;
                if (voidPolygonPtList[i].X > rightmost)
                    rightmost = voidPolygonPtList[i].X;
                if (voidPolygonPtList[i].Z < topmost)
                    topmost = voidPolygonPtList[i].Z;
                if (voidPolygonPtList[i].Z > bottommost)
                    bottommost = voidPolygonPtList[i].Z;
            }
            // top and bottom
            Point3D middlePt = new Point3D(leftmost + (rightmost - leftmost) / 2, highDY, topmost + (bottommost - topmost) / 2);
            // Top cap: one triangle from each edge to the center. The fan covers the polygon
            // exactly only when every edge is visible from the bounding-box center, as with convex
            // outlines.
            for (int i = 0; i < voidPolygonPtList.Count; i++)
            {
                MeshGeometry3D myMeshGeometry3D = new MeshGeometry3D();
                int nextIdx = i;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, highDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.Positions.Add(new Point3D(middlePt.X, middlePt.Y, middlePt.Z));
                nextIdx++;
                if (nextIdx == voidPolygonPtList.Count)
                    nextIdx = 0;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, highDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.TriangleIndices.Add(0);
                myMeshGeometry3D.TriangleIndices.Add(1);
                myMeshGeometry3D.TriangleIndices.Add(2);

                Brush brush2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
                brush2.Opacity = 0.1;
                DiffuseMaterial insideMaterial2 = new DiffuseMaterial(brush2);
                GeometryModel3D model3d = new GeometryModel3D(myMeshGeometry3D, insideMaterial2);
                model3d.SetValue(entityTypeDP, description);

                Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
                RotateTransform3D transform = new RotateTransform3D(rotation);
                model3d.Transform = transform;

                modelGroup.Children.Add(model3d);
            }

            // Bottom cap at lowDY; its triangles use the reversed order 0, 2, 1, so they face the
            // opposite way from the top cap.
            middlePt = new Point3D(leftmost + (rightmost - leftmost) / 2, lowDY, topmost + (bottommost - topmost) / 2);
            for (int i = 0; i < voidPolygonPtList.Count; i++)
            {
                MeshGeometry3D myMeshGeometry3D = new MeshGeometry3D();
                int nextIdx = i;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, lowDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.Positions.Add(new Point3D(middlePt.X, middlePt.Y, middlePt.Z));
                nextIdx++;
                if (nextIdx == voidPolygonPtList.Count)
                    nextIdx = 0;
                myMeshGeometry3D.Positions.Add(new Point3D(voidPolygonPtList[nextIdx].X, lowDY, voidPolygonPtList[nextIdx].Z));
                myMeshGeometry3D.TriangleIndices.Add(0);
                myMeshGeometry3D.TriangleIndices.Add(2);
                myMeshGeometry3D.TriangleIndices.Add(1);

                Brush brush2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
                brush2.Opacity = 0.1;
                DiffuseMaterial insideMaterial2 = new DiffuseMaterial(brush2);
                GeometryModel3D model3d = new GeometryModel3D(myMeshGeometry3D, insideMaterial2);
                model3d.SetValue(entityTypeDP, description);

                Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
                RotateTransform3D transform = new RotateTransform3D(rotation);
                model3d.Transform = transform;

                modelGroup.Children.Add(model3d);
            }
        }

        /// <summary>
        /// Builds a translucent eight-corner box with a fixed footprint, X from -4.7 to 0 and Z
        /// from -1.6 to 1.6. Only the first point's Y is read from ptList; it puts the top 0.1
        /// above that level and the bottom floorWidth + 0.1 below it. The box is added to the group
        /// directly, without a transform.
        /// </summary>
        private void CreateVoidPolygon(List<Point3D> ptList, string description, double angle, ref Model3DGroup modelGroup)
        {
            MeshGeometry3D model = new MeshGeometry3D();
            GeometryModel3D model3d = new GeometryModel3D();
            Point3DCollection myPositionCollection = new Point3DCollection();
            model3d.SetValue(entityTypeDP, description);
            myPositionCollection.Add(new Point3D(-4.7, ptList[0].Y + 0.1, 1.6));
            myPositionCollection.Add(new Point3D(-4.7, ptList[0].Y + 0.1, -1.6));
            myPositionCollection.Add(new Point3D(0, ptList[0].Y + 0.1, -1.6));
            myPositionCollection.Add(new Point3D(0, ptList[0].Y + 0.1, 1.6));

            myPositionCollection.Add(new Point3D(-4.7, ptList[0].Y - (this.floorWidth + 0.1), 1.6));
            myPositionCollection.Add(new Point3D(-4.7, ptList[0].Y - (this.floorWidth + 0.1), -1.6));
            myPositionCollection.Add(new Point3D(0, ptList[0].Y - (this.floorWidth + 0.1), -1.6));
            myPositionCollection.Add(new Point3D(0, ptList[0].Y - (this.floorWidth + 0.1), 1.6));
            model.Positions = myPositionCollection;

            // Two triangles for each of the six faces: top (corners 0–3), bottom (4–7), then the
            // four sides. Floor, Void, Wall and Line use the same index layout.
            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(1);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(5);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(3);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(4);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(5);

            model.TriangleIndices = myTriangleIndicesCollection;
            model3d.Geometry = model;


            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            model.TextureCoordinates = myTextureCoordinatesCollection;

            Brush brush2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
            brush2.Opacity = 0.1;
            DiffuseMaterial insideMaterial2 = new DiffuseMaterial(brush2);

            model3d.Material = insideMaterial2;
            modelGroup.Children.Add(model3d);
        }

        // stairs
        private GeometryModel3D Stairs(bool isHorizontal, Point3D position, string name, double angle, double width2D, double height2D, double length, bool highLight)
        {
            // Box width2D wide in X and height2D deep in Z, running from the origin down by length
            // along Y, with all corners shifted by -position. The Y rotation uses angle as given,
            // unlike Pipe and Stair, which subtract 90.
            double angle2 = angle;
            double yOffSet = -length;
            GeometryModel3D model = new GeometryModel3D();
            MeshGeometry3D cube = new MeshGeometry3D();
            Point3DCollection tmpCorners = new Point3DCollection();
            model.SetValue(entityTypeDP, name);

            tmpCorners.Add(new Point3D(-0.5 * width2D, 0 * yOffSet, -0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * width2D, 0 * yOffSet, -0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(-0.5 * width2D, 1 * yOffSet, -0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * width2D, 1 * yOffSet, -0.5 * height2D) - (Vector3D)position);

            tmpCorners.Add(new Point3D(-0.5 * width2D, 0 * yOffSet, 0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * width2D, 0 * yOffSet, 0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(-0.5 * width2D, 1 * yOffSet, 0.5 * height2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * width2D, 1 * yOffSet, 0.5 * height2D) - (Vector3D)position);
            cube.Positions = tmpCorners;

            Int32Collection cornerIndices = new Int32Collection();
            //front
            cornerIndices.Add(2); cornerIndices.Add(3); cornerIndices.Add(1);
            cornerIndices.Add(2); cornerIndices.Add(1); cornerIndices.Add(0);

            //back
            cornerIndices.Add(7); cornerIndices.Add(1); cornerIndices.Add(3);
            cornerIndices.Add(7); cornerIndices.Add(5); cornerIndices.Add(1);

            //left
            cornerIndices.Add(6); cornerIndices.Add(5); cornerIndices.Add(7);
            cornerIndices.Add(6); cornerIndices.Add(4); cornerIndices.Add(5);

            cornerIndices.Add(6); cornerIndices.Add(2); cornerIndices.Add(4);
            cornerIndices.Add(2); cornerIndices.Add(0); cornerIndices.Add(4);

            cornerIndices.Add(2); cornerIndices.Add(7); cornerIndices.Add(3);
            cornerIndices.Add(2); cornerIndices.Add(6); cornerIndices.Add(7);

            cube.TriangleIndices = cornerIndices;

            model.Geometry = cube;
            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            cube.TextureCoordinates = myTextureCoordinatesCollection;

            // 50% translucent normally; the highlight replaces it with an opaque yellow brush.
            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
            brush.Opacity = 0.5;
            if (highLight)
                brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(225, 225, 0));
            DiffuseMaterial innerMaterial = new DiffuseMaterial(brush);
            model.Material = innerMaterial;


            // The callers shown pass true, so every box is turned by angle about a vertical axis
            // through -position, the center of the box's top face.
            if (isHorizontal)
            {
                RotateTransform3D transform = new RotateTransform3D();
                transform.CenterX = -position.X;
                transform.CenterY = -position.Y;
                transform.CenterZ = -position.Z;
                Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle2);
                transform.Rotation = rotation;
                model.Transform = transform;
            }

            return model;
        }

        /// <summary>
        /// Builds one flat stair slab and tilts it to the slope that rises length over a run of
        /// height2D. The slab's long side is the sloped length; it is stairThick thick in Y and
        /// width2D wide in Z. Example: a rise of 3 over a run of 4 gives atan(0.75) ≈ 36.87°, sin
        /// 0.6, and a sloped length of 5.
        /// </summary>
        private GeometryModel3D Stair(Point3D position, Point3D ctrPos, string name, double angle, double width2D, double height2D, double length, double stairThick, bool reverseStair, bool highLight)
        {
            double angle3 = 0;
            double sinVal = 1.0;
            // With height2D 0, no tilt is applied and the slab is simply length long, which is how
            // the flat landings are made.
            if (height2D != 0)
            {
                double atanAngle = Math.Atan(length / height2D);
                angle3 = atanAngle * RAD2DEG;
                sinVal = Math.Sin(atanAngle);
                if (reverseStair)
                    angle3 -= 180;
            }
            double width3D = length / sinVal;
            // As in Pipe, the Y rotation is the given angle minus 90°.
            double angle2 = angle - 90;
            double yOffSet = -width3D;
            GeometryModel3D model = new GeometryModel3D();
            MeshGeometry3D cube = new MeshGeometry3D();
            Point3DCollection tmpCorners = new Point3DCollection();
            model.SetValue(entityTypeDP, name);
            // yOffSet is negative, so the first four corners sit at X = width3D/2 and the last
            // four at -width3D/2, all centered on -position; Y runs from 0 up by stairThick.
            tmpCorners.Add(new Point3D(-0.5 * yOffSet, 0 * stairThick, -0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(-0.5 * yOffSet, 0 * stairThick, 0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(-0.5 * yOffSet, 1 * stairThick, -0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(-0.5 * yOffSet, 1 * stairThick, 0.5 * width2D) - (Vector3D)position);

            tmpCorners.Add(new Point3D(0.5 * yOffSet, 0 * stairThick, -0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * yOffSet, 0 * stairThick, 0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * yOffSet, 1 * stairThick, -0.5 * width2D) - (Vector3D)position);
            tmpCorners.Add(new Point3D(0.5 * yOffSet, 1 * stairThick, 0.5 * width2D) - (Vector3D)position);
            cube.Positions = tmpCorners;

            Int32Collection cornerIndices = new Int32Collection();
            //front
            cornerIndices.Add(2); cornerIndices.Add(3); cornerIndices.Add(1);
            cornerIndices.Add(2); cornerIndices.Add(1); cornerIndices.Add(0);

            //back
            cornerIndices.Add(7); cornerIndices.Add(1); cornerIndices.Add(3);
            cornerIndices.Add(7); cornerIndices.Add(5); cornerIndices.Add(1);

            //left
            cornerIndices.Add(6); cornerIndices.Add(5); cornerIndices.Add(7);
            cornerIndices.Add(6); cornerIndices.Add(4); cornerIndices.Add(5);

            cornerIndices.Add(6); cornerIndices.Add(2); cornerIndices.Add(4);
            cornerIndices.Add(2); cornerIndices.Add(0); cornerIndices.Add(4);

            cornerIndices.Add(2); cornerIndices.Add(7); cornerIndices.Add(3);
            cornerIndices.Add(2); cornerIndices.Add(6); cornerIndices.Add(7);

            cornerIndices.Add(0); cornerIndices.Add(1); cornerIndices.Add(5);
            cornerIndices.Add(0); cornerIndices.Add(5); cornerIndices.Add(4);

            cube.TriangleIndices = cornerIndices;

            model.Geometry = cube;
            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            cube.TextureCoordinates = myTextureCoordinatesCollection;

            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(100, 190, 190));
            if (highLight)
                brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(225, 225, 0));
            DiffuseMaterial innerMaterial = new DiffuseMaterial(brush);
            model.Material = innerMaterial;

            // The rotation centers are the negated points, matching how the corners were shifted
            // by -position.
            Point3D tmpPos = new Point3D(-position.X, -position.Y, -position.Z);
            Point3D tmpCtrPos = new Point3D(-ctrPos.X, -ctrPos.Y, -ctrPos.Z);

            Transform3DGroup transform3DGrp = new Transform3DGroup();
            // Transform3DGroup applies its children in order. The slab is first tilted about Z
            // around its own center point at its base, then turned about Y around the shared
            // ctrPos, so all flights of one stair swing around the same pivot.
            transform3DGrp.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), angle3), tmpPos)); 
            transform3DGrp.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle2), tmpCtrPos));
            model.Transform = transform3DGrp;
            return model;
        }

        // floor
        private GeometryModel3D Floor(bool isHorizontal, Point3D position, string floorDescription, int floorId, Bitmap bitMap, double angle, double width, double length)
        {
            MeshGeometry3D model = new MeshGeometry3D();
            GeometryModel3D model3d = new GeometryModel3D();
            Point3DCollection myPositionCollection = new Point3DCollection();
            model3d.SetValue(entityTypeDP, floorDescription);

            // Before the shift, the slab's top lies at Y = 0 and its bottom floorWidth below;
            // length runs along X and width along Z.
            myPositionCollection.Add(new Point3D(-0.5 * length, 0, 0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(-0.5 * length, 0, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, 0, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, 0, 0.5 * width) - (Vector3D)position);

            myPositionCollection.Add(new Point3D(-0.5 * length, -floorWidth, 0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(-0.5 * length, -floorWidth, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, -floorWidth, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, -floorWidth, 0.5 * width) - (Vector3D)position);
            model.Positions = myPositionCollection;

            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(1);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(5);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(3);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(4);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(5);

            model.TriangleIndices = myTriangleIndicesCollection;
            model3d.Geometry = model;


            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            // Texture coordinates are given for the four top corners, which lays the bitmap over
            // the top face.
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            model.TextureCoordinates = myTextureCoordinatesCollection;

            // The System.Drawing bitmap is converted for WPF by encoding it to JPEG in memory and
            // loading those bytes into a BitmapImage. This happens for every drawn floor on every
            // rebuild.
            MemoryStream memStrm = new MemoryStream();
            bitMap.Save(memStrm, System.Drawing.Imaging.ImageFormat.Jpeg);
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = new MemoryStream(memStrm.ToArray());
            bitmapImage.EndInit();
            ImageBrush imageBrush = new ImageBrush(bitmapImage);
            DiffuseMaterial insideMaterial = new DiffuseMaterial(imageBrush);

            model3d.Material = insideMaterial;


            // ShowScene passes 0, so this rotation leaves the slab where it was placed.
            Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
            RotateTransform3D transform = new RotateTransform3D(rotation);

            model3d.Transform = transform;

            return model3d;
        }

        // void
        private GeometryModel3D Void(bool isHorizontal, Point3D position, string floorDescription, int floorId, double angle, double width, double length)
        {
            // Uses the same box layout as Floor, with its top fixed 0.1 above and its bottom 0.3
            // below the shifted position, and a 10% yellowish fill.
            MeshGeometry3D model = new MeshGeometry3D();
            GeometryModel3D model3d = new GeometryModel3D();
            Point3DCollection myPositionCollection = new Point3DCollection();
            model3d.SetValue(entityTypeDP, floorDescription);
            double voidFloorWidth = -0.3;

            myPositionCollection.Add(new Point3D(-0.5 * length, 0.1, 0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(-0.5 * length, 0.1, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, 0.1, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, 0.1, 0.5 * width) - (Vector3D)position);

            myPositionCollection.Add(new Point3D(-0.5 * length, voidFloorWidth, 0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(-0.5 * length, voidFloorWidth, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, voidFloorWidth, -0.5 * width) - (Vector3D)position);
            myPositionCollection.Add(new Point3D(0.5 * length, voidFloorWidth, 0.5 * width) - (Vector3D)position);
            model.Positions = myPositionCollection;

            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(1);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(5);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(3);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(4);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(5);

            model.TriangleIndices = myTriangleIndicesCollection;
            model3d.Geometry = model;


            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            model.TextureCoordinates = myTextureCoordinatesCollection;

            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(190, 190, 100));
            brush.Opacity = 0.1;

            DiffuseMaterial insideMaterial = new DiffuseMaterial(brush);

            model3d.Material = insideMaterial;


            Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
            RotateTransform3D transform = new RotateTransform3D(rotation);

            model3d.Transform = transform;

            return model3d;
        }

        // wall
        private GeometryModel3D Wall(Point3D position1, Point3D position2, double baseHt, double topHt, string wallDescription, int wallId, double angle, double width, byte alpha)
        {
            // The eight corners are the two endpoints, each offset by ±width along X, at the topHt
            // and baseHt levels after the endpoint is subtracted, which forms a vertical sheet
            // between the two points. ShowScene passes width 0.02 and angle 0.
            MeshGeometry3D model = new MeshGeometry3D();
            GeometryModel3D model3d = new GeometryModel3D();
            Point3DCollection myPositionCollection = new Point3DCollection();
            model3d.SetValue(entityTypeDP, wallDescription);

            myPositionCollection.Add(new Point3D(-width, topHt, 0) - (Vector3D)position1);
            myPositionCollection.Add(new Point3D(-width, topHt, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, topHt, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, topHt, 0) - (Vector3D)position1);

            myPositionCollection.Add(new Point3D(-width, baseHt, 0) - (Vector3D)position1);
            myPositionCollection.Add(new Point3D(-width, baseHt, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, baseHt, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, baseHt, 0) - (Vector3D)position1);
            model.Positions = myPositionCollection;

            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(1);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(5);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(3);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(4);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(5);

            model.TriangleIndices = myTriangleIndicesCollection;
            model3d.Geometry = model;


            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            model.TextureCoordinates = myTextureCoordinatesCollection;

            // Grey with the caller's alpha, so the Walls slider fades the walls.
            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(alpha, 100, 100, 100));

            DiffuseMaterial insideMaterial = new DiffuseMaterial(brush);

            model3d.Material = insideMaterial;


            Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
            RotateTransform3D transform = new RotateTransform3D(rotation);

            model3d.Transform = transform;

            return model3d;
        }

        // line
        private GeometryModel3D Line(Point3D position1, Point3D position2, double width, byte alpha)
        {
            // A bar between two points with a ±width cross-section in X and Y. Its description is
            // always "A Line", which HitTest doesn't match to any branch, so clicking it only
            // clears picks.
            MeshGeometry3D model = new MeshGeometry3D();
            GeometryModel3D model3d = new GeometryModel3D();
            Point3DCollection myPositionCollection = new Point3DCollection();
            model3d.SetValue(entityTypeDP, "A Line");

            myPositionCollection.Add(new Point3D(-width, width, 0) - (Vector3D)position1);
            myPositionCollection.Add(new Point3D(-width, width, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, width, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, width, 0) - (Vector3D)position1);

            myPositionCollection.Add(new Point3D(-width, -width, 0) - (Vector3D)position1);
            myPositionCollection.Add(new Point3D(-width, -width, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, -width, 0) - (Vector3D)position2);
            myPositionCollection.Add(new Point3D(width, -width, 0) - (Vector3D)position1);
            model.Positions = myPositionCollection;

            Int32Collection myTriangleIndicesCollection = new Int32Collection();

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(1);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(5);

            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(2);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(3);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(4);
            myTriangleIndicesCollection.Add(7);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(6);
            myTriangleIndicesCollection.Add(2);

            myTriangleIndicesCollection.Add(3);
            myTriangleIndicesCollection.Add(7);
            myTriangleIndicesCollection.Add(6);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(5);
            myTriangleIndicesCollection.Add(4);

            myTriangleIndicesCollection.Add(0);
            myTriangleIndicesCollection.Add(1);
            myTriangleIndicesCollection.Add(5);

            model.TriangleIndices = myTriangleIndicesCollection;
            model3d.Geometry = model;


            System.Windows.Media.PointCollection myTextureCoordinatesCollection = new System.Windows.Media.PointCollection();
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 0));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(1, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 1));
            myTextureCoordinatesCollection.Add(new System.Windows.Point(0, 0));
            model.TextureCoordinates = myTextureCoordinatesCollection;

            // Black, with the caller's alpha.
            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(alpha, 0, 0, 0));

            DiffuseMaterial insideMaterial = new DiffuseMaterial(brush);

            model3d.Material = insideMaterial;

            double angle = 0.0;
            Rotation3D rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), angle);
            RotateTransform3D transform = new RotateTransform3D(rotation);

            model3d.Transform = transform;

            return model3d;
        }

        /// <summary>
        /// Picks the nearest model under the mouse and shows its description in textBoxTmp. For
        /// risers, stairs and floors, it parses the id and height from that description to find the
        /// floor and notify View3DForm, then redraws so the new pick is highlighted.
        /// </summary>
        public void HitTest(object sender, MouseButtonEventArgs args)
        {
            // A ClickCount above 1 marks a double click; it is passed to CallBack and is required
            // before a floor pick is reported.
            bool isDblClick = (args.ClickCount > 1);
            System.Windows.Point point2d = args.GetPosition(myViewport3D);

            PointHitTestParameters pointparams = new PointHitTestParameters(point2d);
            lastHitList.Clear();
            textBoxTmp.Text = "";

            Console.WriteLine("====================");
            // hitTestResultCallback is called for each model the ray crosses and fills
            // lastHitList.
            VisualTreeHelper.HitTest(myViewport3D, null, hitTestResultCallback, pointparams);

            if (lastHitList.Count > 0)
            {
                // The list is sorted by distance, so First returns the model nearest the viewer.
                GeometryModel3D hitgeo = lastHitList.First().Value;
                string description = (string)hitgeo.GetValue(entityTypeDP);
                if (description != null)
                {
                    textBoxTmp.Text = description;
                    // Any described hit clears all picks first, so clicking a wall, line or void
                    // removes the current highlight on the redraw.
                    pickedRiserId = -1;
                    pickedStairsId = -1;
                    pickedVoidPolygonId = -1;

                    if (description.StartsWith("riser #"))
                    {
                        // "riser #" is 7 characters, so the id lies between it and the first
                        // comma. For "riser #12, enterFloor:…", idx is 9 and Substring(7, 2) gives
                        // "12".
                        int idx = description.IndexOf(",");
                        if (idx > -1)
                        {
                            string riserIdStr = description.Substring(7, idx - 7);
                            int tmpPickedRiserId = -1;
                            int.TryParse(riserIdStr, out tmpPickedRiserId);
                            pickedRiserId = tmpPickedRiserId;
                        }
                        if (pickedRiserId > -1)
                        {
                            // ", curHt:" is 8 characters and is the last field, so the rest of the
                            // string is the height. The pick is reported with the first floor
                            // whose BaseHt ≤ height < TopHt; if no floor matches, no callback is
                            // made.
                            idx = description.IndexOf(", curHt:");
                            if (idx > -1)
                            {
                                string pickedHtStr = description.Substring(idx + 8);
                                double pickedHt = -10000;
                                double.TryParse(pickedHtStr, out pickedHt);
                                if (pickedHt > -10000)
                                {
                                    for (int idx2 = 0; idx2 < floorList.Count; idx2++)
                                    {
                                        Dictionary<string, object> floorAttribDict2 = floorList[idx2];
                                        double baseHt = (double)floorAttribDict2["BaseHt"];
                                        double topHt = (double)floorAttribDict2["TopHt"];
                                        if (pickedHt < topHt && pickedHt >= baseHt)
                                        {
                                            view3DForm.CallBack(isDblClick, pickedRiserId, -1, (int)floorAttribDict2["FloorId"]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (description.StartsWith("stairs #"))
                    {
                        int idx = description.IndexOf(",");
                        if (idx > -1)
                        {
                            // Parsed the same way as for risers, with the 8-character "stairs #"
                            // prefix.
                            string stairIdStr = description.Substring(8, idx - 8);
                            int tmpPickedStairsId = -1;
                            int.TryParse(stairIdStr, out tmpPickedStairsId);
                            pickedStairsId = tmpPickedStairsId;
                        }
                        if (pickedStairsId > -1)
                        {
                            idx = description.IndexOf(", curHt:");
                            if (idx > -1)
                            {
                                string pickedHtStr = description.Substring(idx + 8);
                                double pickedHt = -10000;
                                double.TryParse(pickedHtStr, out pickedHt);
                                if (pickedHt > -10000)
                                {
                                    for (int idx2 = 0; idx2 < floorList.Count; idx2++)
                                    {
                                        Dictionary<string, object> floorAttribDict2 = floorList[idx2];
                                        double baseHt = (double)floorAttribDict2["BaseHt"];
                                        double topHt = (double)floorAttribDict2["TopHt"];
                                        if (pickedHt < topHt && pickedHt >= baseHt)
                                        {
                                            view3DForm.CallBack(isDblClick, -1, pickedStairsId, (int)floorAttribDict2["FloorId"]);
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else if (description.StartsWith("Floor:"))
                    {
                        // ", baseHt:" is 9 characters. The parsed value is compared for exact
                        // equality with each floor's BaseHt, and the first match wins.
                        int idx = description.IndexOf(", baseHt:");
                        if (idx > -1)
                        {
                            string baseHtStr = description.Substring(idx + 9);
                            double pickedFloorHt = -10000;
                            double.TryParse(baseHtStr, out pickedFloorHt);
                            if (pickedFloorHt > -10000)
                            {
                                for (int floorIdx = 0; floorIdx < floorList.Count; floorIdx++)
                                {
                                    Dictionary<string, object> floorAttribDict = floorList[floorIdx];
                                    if (pickedFloorHt == (double)floorAttribDict["BaseHt"])
                                    {
                                        // A single click on a floor only shows its description; a
                                        // double click also reports the floor id.
                                        if (isDblClick)
                                            view3DForm.CallBack(isDblClick, -1, -1, (int)floorAttribDict["FloorId"]);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Rebuilds so the highlights follow the new pickedRiserId and pickedStairsId;
                    // this happens whether or not a callback was made.
                    UpdateAndShowScene();
                }
            }
            return;
        }

        public HitTestResultBehavior hitTestResultCallback(System.Windows.Media.HitTestResult rawresult)
        {
            // Only hits on mesh geometry are recorded, keyed by each model's distance along the
            // ray.
            RayHitTestResult rayResult = rawresult as RayHitTestResult;
            if (rayResult != null)
            {
                RayMeshGeometry3DHitTestResult rayMeshResult = rayResult as RayMeshGeometry3DHitTestResult;
                if (rayMeshResult != null)
                {
                    GeometryModel3D hitgeo = rayMeshResult.ModelHit as GeometryModel3D;

                    // Every model built in this class sets EntityType, which this ToString call
                    // depends on.
                    Console.WriteLine("hitgeo: " + hitgeo.GetValue(entityTypeDP).ToString() + " " + rayMeshResult.DistanceToRayOrigin);

                    double distKey = rayMeshResult.DistanceToRayOrigin;
                    // SortedList rejects duplicate keys, so a later hit at exactly the same
                    // distance is dropped.
                    if (!lastHitList.ContainsKey(distKey))
                        lastHitList.Add(distKey, hitgeo);
                }
            }

            // Continue lets the hit test visit every model along the ray, not just the first one
            // found.
            return HitTestResultBehavior.Continue;
        }

        void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Changes made while the constructor sets up the sliders are ignored; the constructor
            // draws once at its end.
            if (!viewInititilized)
                return;
            UpdateAndShowScene();
        }

        void sliderFloors_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!viewInititilized)
                return;
            // This text is replaced during the redraw, when ShowScene sets labelFloors to the name
            // of the last floor drawn.
            labelFloors.Content = "Floors: " + ((int)sliderFloors.Value).ToString();
            UpdateAndShowScene();
        }
    }
}
