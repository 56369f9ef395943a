// Stand-in for the trail asset (PigeonCoopToolkit.Effects.Trails): a trail keeps its points, adds one at its
// position each frame and updates each with the frame time; Translate shifts them all. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class PCTrailPoint
    {
        public Vector3 Position;

        public virtual void Update(float deltaTime) { }
    }

    public class TrailRenderer_Base : MonoBehaviour
    {
        public readonly List<PCTrailPoint> Points = new List<PCTrailPoint>();
        // Host: makes each new point (a smoke trail makes SmokeTrailPoints).
        public Func<PCTrailPoint> NewPoint = () => new PCTrailPoint();

        private void Update()
        {
            PCTrailPoint point = NewPoint();
            point.Position = transform.position;
            Points.Add(point);
            foreach (PCTrailPoint p in Points) p.Update(Time.deltaTime);
        }

        public void Translate(Vector3 t)
        {
            foreach (PCTrailPoint p in Points) p.Position += t;
        }
    }
}
