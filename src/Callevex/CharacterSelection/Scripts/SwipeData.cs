//the data of a swipe, handed to SwipeManager.OnSwipe
public struct SwipeData
{
}
