/*
 * Tests whether one box fits inside another along the chosen axes. It also reports, as a scale
 * factor, how far the first face found outside overshoots.
 */
using UnityEngine;

public static class BoundsExtension
{
    /// <summary>
    /// For each enabled axis, _bd2's max face and then its min face are tested as points on _bd's
    /// centre lines. Only the first failing test sets _scl, because _previous stays false after it.
    /// When everything fits, _scl stays 1 and the method returns true.
    /// </summary>
    public static bool BoundsContainsBounds(this Bounds _bd, Bounds _bd2, ref float _scl, bool _x = true, bool _y =true, bool _z = true)
    {
        bool _result = true;
        bool _previous = _result;

        float _return = 1.0f;

        if (_x)
        {
            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd2.center.x + _bd2.size.x / 2, _bd.center.y, _bd.center.z));
            if (_previous && _previous != _result)
            {
                float _ecart = (_bd2.center.x + _bd2.size.x / 2) - (_bd.center.x + _bd.size.x / 2);
                // Example: _bd spans -5 to 5 on x and _bd2 spans 2 to 6. The max face 6 fails with
                // an overshoot of 1, half of _bd2's width is 2, and _scl becomes 1 - 1/2 = 0.5.
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.x / 2));
            }
			
            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd2.center.x - _bd2.size.x / 2, _bd.center.y, _bd.center.z));
            if (_previous && _previous != _result)
            {
                // For min faces, the overshoot is measured from _bd's lower edge, so it stays
                // positive in the same way.
                float _ecart = (_bd.center.x - _bd.size.x / 2) - (_bd2.center.x - _bd2.size.x / 2);
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.x / 2));
            }
        }
        if (_y)
        {
            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd.center.x, _bd2.center.y + _bd2.size.y / 2, _bd.center.z));
            if (_previous && _previous != _result)
            {
                float _ecart = (_bd2.center.y + _bd2.size.y / 2) - (_bd.center.y + _bd.size.y / 2);
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.y / 2));
            }

            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd.center.x, _bd2.center.y - _bd2.size.y / 2, _bd.center.z));
            if (_previous && _previous != _result)
            {
                float _ecart = (_bd.center.y - _bd.size.y / 2) - (_bd2.center.y - _bd2.size.y / 2);
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.y / 2));
            }
        }
        if (_z)
        {
            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd.center.x, _bd.center.y, _bd2.center.z + _bd2.size.z / 2));
            if (_previous && _previous != _result)
            {
                float _ecart = (_bd2.center.z + _bd2.size.z / 2) - (_bd.center.z + _bd.size.z / 2);
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.z / 2));
            }
            _previous = _result;
            _result &= _bd.Contains(new Vector3(_bd.center.x, _bd.center.y, _bd2.center.z - _bd2.size.z / 2));
            if (_previous && _previous != _result)
            {
                float _ecart = (_bd.center.z - _bd.size.z / 2) - (_bd2.center.z - _bd2.size.z / 2);
                _return = Mathf.Min(_return, 1.0f - _ecart / (_bd2.size.z / 2));
            }
        }

        _scl = _return;
        return _result;
    }
}
