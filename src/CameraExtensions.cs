/*
 * Gives world bounds of an orthographic view at the camera's position, with height twice
 * orthographicSize, width height times aspect and depth 0; size 5 at aspect 1.5 gives 15 by 10.
 */
using UnityEngine;

public static class CameraExtensions
{
    public static Bounds OrthographicBounds(this Camera camera)
    {

        float _previousAspect = camera.aspect;

        float _height = camera.orthographicSize * 2;


        Bounds bounds = new Bounds(camera.transform.position, new Vector3(_height * _previousAspect, _height, 0));

        return bounds;
    }

}
