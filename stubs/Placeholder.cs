namespace Dew { }
